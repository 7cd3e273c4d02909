/*
 * Converts play actions to and from the integer codes used by the current game, chosen by the game
 * id type of GlobalVar.GAME_ID. ApZh, KhLy and MCMJ games use the enum value as is, KhYs and YSMJ
 * games go through the YanShan tables, and KhTd and TDHMJ games go through the TuiDaoHu tables;
 * each table remaps a few actions and casts the rest directly. Any other game id type gets 0 from
 * ToInt and Play from ToType.
 */
using RenvoVio.BaseCom;

namespace CalneLor
{
    public class SendPlayActionTypeConvert
    {
        public static int ToInt(GASendPlayActionType type)
        {
            // Stays 0 when the game id type matches none of the cases below.
            int val = 0;
            switch (GlobalVar.GetGameIdType(GlobalVar.GAME_ID))
            {
                case GameId_Type.ApZh_4:
                case GameId_Type.ApZh_3:
                case GameId_Type.KhLy_4:
                case GameId_Type.KhLy_3:
                case GameId_Type.MCMJ:
                    {
                        val = (int)type;
                    }
                    break;
                case GameId_Type.KhYs_4:
                case GameId_Type.KhYs_3:
                case GameId_Type.YSMJ:
                    {
                        val = YanShanToInt(type);
                    }
                    break;
                case GameId_Type.KhTd_4:
                case GameId_Type.TDHMJ:
                    {
                        val = TuiDaoHuToInt(type);
                    }
                    break;
            }

            return val;
        }

        private static int YanShanToInt(GASendPlayActionType type)
        {
            int val = 0;
            switch (type)
            {
                // Only MoFu and Baoting are remapped here, to 7 and 10; every other action keeps
                // its enum value.
                case GASendPlayActionType.MoFu: { val = 7; } break;
                case GASendPlayActionType.Baoting: { val = 10;  } break;
                default: { val = (int)type; } break;
            }

            return val;
        }

        private static int TuiDaoHuToInt(GASendPlayActionType type)
        {
            int val = 0;
            switch (type)
            {
                // The three chi variants are sent as 4 for ChiLeft, 5 for Chi and 6 for ChiRight.
                case GASendPlayActionType.ChiLeft: { val = 4; } break;
                case GASendPlayActionType.Chi: { val = 5; } break;
                case GASendPlayActionType.ChiRight: { val = 6; } break;
                default: { val = (int)type;} break;
            }

            return val;
        }

        public static GASendPlayActionType ToType(int val)
        {
            // Play is returned when the game id type matches none of the cases.
            GASendPlayActionType type = GASendPlayActionType.Play;
            switch (GlobalVar.GetGameIdType(GlobalVar.GAME_ID))
            {
                case GameId_Type.ApZh_4:
                case GameId_Type.ApZh_3:
                case GameId_Type.KhLy_4:
                case GameId_Type.KhLy_3:
                case GameId_Type.MCMJ:
                    {
                        type = (GASendPlayActionType)val;
                    }
                    break;
                case GameId_Type.KhYs_4:
                case GameId_Type.KhYs_3:
                case GameId_Type.YSMJ:
                    {
                        type = YanShanToType(val);
                    }
                    break;
                case GameId_Type.KhTd_4:
                case GameId_Type.TDHMJ:
                    {
                        type = TuiDaoHuToType(val);
                    }
                    break;
            }

            return type;
        }

        private static GASendPlayActionType TuiDaoHuToType(int val)
        {
            GASendPlayActionType type = GASendPlayActionType.Play;
            switch (val)
            {
                // Incoming 12, 13 and 14 become Chi, ChiLeft and ChiRight; for example 13 gives
                // ChiLeft, while an incoming 4 is cast straight to the enum.
                case 12: { type = GASendPlayActionType.Chi;} break;
                case 13: { type = GASendPlayActionType.ChiLeft; } break;
                case 14: { type = GASendPlayActionType.ChiRight; } break;
                default: { type = (GASendPlayActionType)val;} break;
            }

            return type;
        }

        private static GASendPlayActionType YanShanToType(int val)
        {
            GASendPlayActionType type = GASendPlayActionType.Play;
            switch (val)
            {
                // Only 7 is remapped, to MoFu; 10 and every other value are cast directly.
                case 7: { type = GASendPlayActionType.MoFu;} break;
                default: { type = (GASendPlayActionType)val;} break;
            }

            return type;
        }
    }
}
