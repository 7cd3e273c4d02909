/*
 * Turns an integer action code into a GAPlayActionType, with the mapping chosen by the game type
 * of the current global game id. Only TDHF remaps anything, and only codes 4, 5 and 6. Every other
 * game type, and every other code, is a direct enum cast.
 */
using RenvoVio.BaseCom;

namespace CalneLor
{
    public class GAPlayActionTypeConvert
    {
        public static GAPlayActionType ToType(int val)
        {
            // The direct cast is the default, so a game type not listed in the switch still gets a
            // value.
            GAPlayActionType type = (GAPlayActionType)val;
            GameId_Type gameType = GlobalVar.GetGameIdType(GlobalVar.GAME_ID);
            switch (gameType)
            {
                case GameId_Type.ZGMJ://终南镇江麻将
                case GameId_Type.DLMJ://大连麻将
                case GameId_Type.GZMJ://广州家乡麻将
                case GameId_Type.XDMJ:
                case GameId_Type.HYMJ://红原麻将
                case GameId_Type.TDH://推倒胡
                    type = (GAPlayActionType)val;
                    break;
                case GameId_Type.TDHF:
                    // TDHF sends its chi variants under codes 4 to 6, which are translated one by
                    // one instead of cast.
                    type = TuiDaoHuToInt(val);
                    break;
                default:
                    type = (GAPlayActionType)val;
                    break;
            }
            return type;
        }

        private static GAPlayActionType TuiDaoHuToInt(int val)
        {
            GAPlayActionType type = GAPlayActionType.Chi;

            switch (val)
            {
                // For example, 4 becomes ChiLeft, 5 becomes Chi and 6 becomes ChiRight, whatever
                // those enum members' own numbers are.
                case 4:
                    type = GAPlayActionType.ChiLeft;
                    break;
                case 5:
                    type = GAPlayActionType.Chi;
                    break;
                case 6:
                    type = GAPlayActionType.ChiRight;
                    break;
                default:
                    type = (GAPlayActionType)val;
                    break;
            }
            return type;
        }
    }
}
