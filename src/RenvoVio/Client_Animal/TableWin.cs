using System;
using System.Collections.Generic;

namespace RenvoVio.Client_Animal
{
    /// <summary>
    /// Animal Run's table rules on the client: how far and how fast each animal runs in a round.
    /// </summary>
    public class TableWin : RenvoVio.BaseCom.TableWin
    {
        /// <summary>What each animal pays for a stake on it when it wins (animals 0 to 5).</summary>
        public static readonly int[] JetonOdds = { 2, 3, 4, 6, 8, 12 };

        /// <summary>How many animals a player may bet on in one round.</summary>
        public const int MaxBetAnimals = 6;

        /// <summary>The winners of the rounds seen at this table, oldest first.</summary>
        private static readonly List<int> gameReco = new List<int>();

        /// <summary>The bets of the last round sent, by animal (re-sent by SetReadyJeton).</summary>
        private static int[] readyJeton = new int[6];

        public TableWin(RenvoVio.BaseCom.GameTable gtable) : base(gtable)
        {
        }

        /// <summary>
        /// The stakes of the room: [0] the default stake, [1] the least money a player needs to
        /// bet, [2] the most he may bet in a round, [5] how many animals he may bet on.
        /// </summary>
        public static int[] GetJetonSetting()
        {
            RenvoVio.BaseCom.GameRoom room = RenvoVio.BaseCom.GameClient.GetCurGameRoom();
            int baseScore = Math.Max(1, room.base_score);
            int maxBet = room.max_lose_win > 0 ? room.max_lose_win : baseScore * 1000;
            return new int[] { baseScore, room.min_input_value, maxBet, 0, 0, MaxBetAnimals };
        }

        public static int[] GetJetonOdds()
        {
            return (int[])JetonOdds.Clone();
        }

        /// <summary>Sends the round's bets (one stake a animal, 0 for none): "C" then the six stakes.</summary>
        public static void ClickGameStart(int[] bets)
        {
            readyJeton = (int[])bets.Clone();
            RenvoVio.BaseCom.GameClient.SendTableAction("C" + string.Join(",", Array.ConvertAll(readyJeton, b => b.ToString())));
        }

        /// <summary>Sends the bets of the last round again (after the server refused them).</summary>
        public static void SetReadyJeton()
        {
            ClickGameStart(readyJeton);
        }

        /// <summary>The winners of the rounds seen at this table, oldest first.</summary>
        public static List<int> GetGameReco()
        {
            return new List<int>(gameReco);
        }

        /// <summary>
        /// Reads a round's result ("room,winner,bigwin,wincount") into the record of winners.
        /// </summary>
        public static void AddGameReco(string result)
        {
            string[] f = result.Split(',');
            int winner;
            if (f.Length > 1 && int.TryParse(f[1], out winner) && winner >= 0 && winner < JetonOdds.Length)
                gameReco.Add(winner);
        }

        /// <summary>Leaves the table.</summary>
        public static void click_exit_game()
        {
            gameReco.Clear();
            RenvoVio.BaseCom.GameClient.SendTableAction("@E");
        }

        /// <summary>
        /// Range and speed of animal animal_id of colour color_id in round part_id: the same
        /// round gives the same values on every client (they come from the round number).
        /// </summary>
        public static float[] get_animal_range_speed(int part_id, int color_id, int animal_id)
        {
            Random rnd = new Random(part_id * 7919 + color_id * 131 + animal_id);
            float range = 0.8f + (float)rnd.NextDouble() * 0.2f;
            float speed = 1f + (float)rnd.NextDouble();
            return new float[] { range, speed };
        }
    }
}
