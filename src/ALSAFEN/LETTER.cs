namespace ALSAFEN
{
    /// <summary>
    /// The Arabic letters that level words use, each named by the letter itself, so that a
    /// letter's name is the letter as the level content writes it
    /// </summary>
    public enum LETTER
    {
        ا, ب, ت, ث, ج, ح, خ, د, ذ, ر, ز, س, ش, ص, ض, ط, ظ, ع, غ, ف, ق, ك, ل, م, ن, ه, و, ي,
        ة, ء, أ, إ, آ, ؤ, ئ, ى
    }
}
