/*
 * Maps TuiDaoHu integer codes to shown-meld types: 4, 5 and 6 become ChiLeft, Chi and ChiRight,
 * and any other value is cast directly.
 */
namespace CalneLor
{
    public static class ShowCardTypeConvert
    {
        public static ShowCardType TuiDaoHuToType(int val)
        {
            ShowCardType type = ShowCardType.PENG;
            switch (val)
            {
                case 4: { type = ShowCardType.ChiLeft; } break;
                case 5: { type = ShowCardType.Chi; } break;
                case 6: { type = ShowCardType.ChiRight; } break;
                default: { type = (ShowCardType)val; } break;
            }

            return type;
        }
    }
}
