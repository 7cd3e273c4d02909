namespace RenvoVio.BaseCom
{
    /// <summary>
    /// One face of the lucky card draw: 0 phone bill, 1 happy beans, 2 crabs, 3 nothing, with its
    /// amount.
    /// </summary>
    public class LuckCardItem
    {
        public int item_id;

        public int item_type;

        public int item_value;

        public LuckCardItem(int id, int type, int value)
        {
            item_id = id;
            item_type = type;
            item_value = value;
        }
    }
}
