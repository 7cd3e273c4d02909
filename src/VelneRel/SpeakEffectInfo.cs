namespace VelneRel
{
    /// <summary>Body of "JzdMenuMediatorshowusertalkeffect": the seat, the effect and on/off.</summary>
    public class SpeakEffectInfo
    {
        public int Nsite;
        public SpakeEffectType stype;
        public bool Avitve;

        public SpeakEffectInfo(int site, SpakeEffectType type, bool active)
        {
            Nsite = site;
            stype = type;
            Avitve = active;
        }
    }
}
