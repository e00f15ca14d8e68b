/*
 * Runs a six-slot lucky wheel that costs one rewarded ad per spin. While idle, Update checks each
 * frame whether an ad is ready and binds the button to watching it. A completed ad rebinds the
 * button to OnClick. OnClick picks a weighted slot and sets a target direction. Update then spins
 * the wheel, first speeding up and then slowing down, until it lines up with that target.
 * GetRewards then shows the coin prize, closes the panel and adds the coins.
 */
using ALSAFEN;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using EasyMobile;

public class LuckeyPan : MonoBehaviour {

    private Transform mRoolPanel;//旋转转盘
    /// <summary>
    /// Unit vector in the wheel's plane that the panel's up axis must reach, computed from endAngle
    /// by calculateDir.
    /// </summary>
    public Vector3 targetDir; // 结束时指针指向方向（单位方向向量）
    public float endAngle = 100; // 结束时指针指向的角度
    private bool isMoving = false; // 是否为开始旋转状态
    private bool isWatchAds = false;

    public float maxSpeed = 10; // 最大旋转速度
    public float minSpeed = 0.8f; // 最小旋转速度

    public float speed = 0;
    /// <summary>
    /// 0 idle, 1 accelerating, 2 decelerating; Update moves it from 1 to 2 and endMove resets it to
    /// 0.
    /// </summary>
    public int moveState = 0; // 指针是否为加速旋转状态
    private float rotateTimer = 2; // 旋转计时
    public int keepTime = 3;

    private int index = 0;
    private Transform buttonObj;
    private bool isInClick = false;

    public Text textFun;

    public GameObject LoadingAdsImage;

    public enum RewardType
    {
        currency1,
        currency2,
        currency3,
        hint,
        rewardDouble,
        videoHint
    }

    /// <summary>
    /// Slot index to prize; slots 0 and 3 give 5 coins, 1 and 4 give 10, 2 and 5 give 15.
    /// </summary>
    private RewardType[] rewards = { 
        RewardType.currency1,
        RewardType.currency2,        
        RewardType.currency3,
        RewardType.currency1,
        RewardType.currency2,        
        RewardType.currency3,
    };

    // Use this for initialization
    void Start () {
        mRoolPanel = transform.Find("Content/ImageLuckey");
        buttonObj = transform.Find("Content/Buttons/PanMenu");

        // Registration pairs with the removals in Close, closeBtn and OnDestroy.
        GalvelioAdManager.instance.SetAdsFinishedListener(RewardAdsFinishCallBack);
    }

    public void OnClickWatchAds(){
        if(isWatchAds){
            return;
        }
        // Set before the ad shows so Update stops rebinding the button; only a skipped ad clears
        // it again.
        isWatchAds = true;
        GalvelioAdManager.instance.ShowRewardedAd(EventConst.RewardedAdCompleted_reward_spin);
    }
    public void OnClick()
    {
        if(isInClick){
            return;
        }
        GameManager.Instance.SetHasMoveLucky();
        // isInClick is never cleared in this class, so each panel instance spins at most once.
        isInClick = true;
        buttonObj.GetComponent<Button>().interactable = false;
        StartMove();
    }
    // Update is called once per frame
    void Update () {
        if (isMoving)
        {
            // Acceleration continues while keepTime seconds remain or the angle to the target is
            // under 270, so slowing starts only once both are past; speed grows by 1 per frame up
            // to maxSpeed.
            if (moveState == 1 && (rotateTimer > 0 || getAngle() < 270))
            {
                rotateTimer -= Time.deltaTime;
                if (speed < maxSpeed)
                    speed++;
                mRoolPanel.Rotate(new Vector3(0, 0, speed));
            }
            else
            {
                moveState = 2;

                // This cuts speed by a tenth each frame while it is above minSpeed, e.g. 10, 9,
                // 8.1, and so on until it reaches 0.8 or less; after that the speed stays
                // constant.
                if (speed > minSpeed)
                    speed -= 2 * speed / 20;
                // 转到一定的额度并且剩余角度是10度的时候停下来
                if (getAngle() > 10)
                    mRoolPanel.Rotate(new Vector3(0, 0, speed));
                else
                {
                    endMove();
                    StartCoroutine(GetRewards());
                }
            }
        }else if(!isWatchAds){
            if(Advertising.IsRewardedAdReady()){
                buttonObj.GetComponent<Button>().interactable = true;
                textFun.text = "WATCH  ADS";
                LoadingAdsImage.SetActive(false);
                // Listeners are removed before one is added so that rebinding every frame doesn't
                // stack duplicate handlers.
                buttonObj.GetComponent<Button>().onClick.RemoveAllListeners();
                buttonObj.GetComponent<Button>().onClick.AddListener(delegate{
                    OnClickWatchAds();
                });
                
            }
            else
            {
                buttonObj.GetComponent<Button>().interactable = false;
                textFun.text = "LOADING  ADS";
                LoadingAdsImage.SetActive(true);
                buttonObj.GetComponent<Button>().onClick.RemoveAllListeners();
                // Spins the loading icon at 100 degrees per second while no ad is ready.
                LoadingAdsImage.transform.Rotate(Vector3.back, Time.deltaTime * 100);
            }
        }
    }

    float getAngle() {
        return calAngle(targetDir, mRoolPanel.up);
    }

    // 计算两个方向的夹角度,dir1是起始方位
    float calAngle(Vector3 dir1, Vector3 dir2) {
        float angle = Vector3.Angle(dir1, dir2);
        // The sign of the cross product's z picks the turn direction, which gives a 0 to 360 angle
        // instead of Vector3.Angle's 0 to 180; a result of 90 one way becomes 270 the other way.
        angle = Vector3.Cross(dir1, dir2).z > 0 ? angle : 360 - angle;
        return angle;
    }

    // 根据欧拉角计算其朝向的方向矢量
    Vector3 calculateDir(float endAngle)
    {
        // The offset of 90 degrees measures angles from the up axis; for example, slot 2 has
        // endAngle 120, giving 210 degrees and the vector (-0.866, -0.5, 0).
        float x = Mathf.Cos(Mathf.PI * (endAngle+90) / 180);
        float y = Mathf.Sin(Mathf.PI * (endAngle+90) / 180);
        return new Vector3(x, y, 0);
    }

    // 停止旋转
    void endMove() {
        speed = 0f;
        isMoving = false;
        moveState = 0;
    }

    void StartMove() {

        if (isMoving)
        {
            return;
        }
        getIndex();
        // Integer math over six equal slots of 60 degrees each; index 4 gives endAngle 240.
        endAngle = index * 360 / 6;

        targetDir = calculateDir(endAngle);
        // Resetting the timer gives each spin the full keepTime seconds of acceleration.
        rotateTimer = keepTime;
        isMoving = true;

        moveState = 1;
        
    }

    public void getIndex() {
        // Thresholds give weights of 30, 15, 5, 30, 15 and 5 percent to slots 0 to 5, so 5 coins
        // come 60 percent of the time, 10 coins 30 percent and 15 coins 10 percent.
        int value = UnityEngine.Random.Range(0, 100);
        if (value < 30)
        {
            index = 0;
            return;
        }
        else if (value < 45)
        {
            index = 1;
            return;
        }
        else if (value < 50)
        {
            index = 2;
            return;
        }
        else if (value < 80)
        {
            index = 3;
            return;
        }
        else if (value < 95)
        {
            index = 4;
            return;
        }
        else
        {
            index = 5;
            return;
        }
    }


    private void RewardAdsFinishCallBack(EasyMobile.AdFinishState state){
        // After a completed ad, isWatchAds stays true, so the button keeps this OnClick binding
        // and Update leaves it alone.
        if(state == AdFinishState.ADState_RewardedAdCompleted){

            textFun.text = "TAP  TO  START";
            buttonObj.GetComponent<Button>().onClick.RemoveAllListeners();
            buttonObj.GetComponent<Button>().onClick.AddListener(delegate
            {
                OnClick();
            });
        }
        else if(state == AdFinishState.ADState_RewardedAdSkipped){
            // Clearing the flag hands the button back to Update's ad-readiness polling, so the
            // player can try again.
            isWatchAds = false;
        }
    }

    public void closeBtn() {
        GameManager.Instance.CloseLuckyBtn_Onclick();
        // Removes the callback so a closed panel no longer reacts to later ad results.
        GalvelioAdManager.instance.DelAdsFinishedListener(RewardAdsFinishCallBack);
    }

    public void Close()
    {
        GameManager.Instance.CloseLuckyBtn_Onclick();
        GalvelioAdManager.instance.DelAdsFinishedListener(RewardAdsFinishCallBack);
    }

    void OnDestroy(){
        GalvelioAdManager.instance.DelAdsFinishedListener(RewardAdsFinishCallBack);
    }

    IEnumerator GetRewards()
    {
        buttonObj.GetComponent<Button>().onClick.RemoveAllListeners();
        // index still holds the slot chosen in StartMove, which is also the slot the wheel stopped
        // on.
        RewardType type = rewards[index];
        switch (type)
        {
            case RewardType.currency1:
                textFun.text = "GET  5 COINS";
                yield return new WaitForSeconds(1.0f);
                // Close runs before the coins are added, after the one-second pause that shows the
                // prize text.
                Close();
                GameManager.Instance.MoreCoin(5);
                break;
            case RewardType.currency2:
                textFun.text = "GET  10 COINS";
                yield return new WaitForSeconds(1.0f);
                Close();
                GameManager.Instance.MoreCoin(10);
                break;
            case RewardType.currency3:
                textFun.text = "GET  15 COINS";
                yield return new WaitForSeconds(1.0f);
                Close();
                GameManager.Instance.MoreCoin(15);
                break;
            default:
                break;
        }
        yield break;
    }
}
