/*
 * Holds shared compile-time string constants: three tag labels, a dictionary JSON name, plain keys
 * named Coin, Background, BGM and SFX, and two animation names.
 */
namespace ALSAFEN
{
    public class ConstantsInGame
    {
        public const string Tag_0 = "3 Words";
        public const string Tag_1 = "4 Words";
        public const string Tag_2 = "7 Words";

        public const string Dictionary_Json = "DictionaryJson";
        public const string Coin = "Coin";
        public const string Background = "Background";
        public const string BGM = "BGM";
        public const string SFX = "SFX";
        public const string Hint_Anim = "hint_appear";
        public const string Result_Anim = "result_appear";
    }
}
