namespace PelleVex
{
    /// <summary>
    /// The result of a hand as the alert shows it before the settlement: game and room names,
    /// and per seat the player's name, head image and money won (negative: lost).
    /// </summary>
    public class PreGameResult
    {
        public string game_name = string.Empty;
        public string room_name = string.Empty;
        public int site_count;
        public string[] user_name = new string[0];
        public int[] head_img = new int[0];
        public int[] win_money = new int[0];
    }
}
