/*
 * Holds one shared string constant giving the namespace name for effects.
 */
namespace Bill.Effects
{
    public static class EffectsConfiguration
    {
        public const string EffectsNamespace = "STNamespace";
    }
}
