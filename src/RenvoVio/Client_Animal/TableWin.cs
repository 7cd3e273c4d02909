using System;

namespace RenvoVio.Client_Animal
{
    /// <summary>
    /// Animal Run's table rules on the client: how far and how fast each animal runs in a round.
    /// </summary>
    public class TableWin : RenvoVio.BaseCom.TableWin
    {
        public TableWin(RenvoVio.BaseCom.GameTable gtable) : base(gtable)
        {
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
