namespace RenvoVio.BaseCom
{
    /// <summary>One hand of a friend-table record: its video code, each seat's score and its video.</summary>
    public class FrdGameRecPartItem
    {
        public int rec_id;

        public int part_index;

        public string video_code = string.Empty;

        public int[] view_part_score = new int[0];

        /// <summary>Null until the video has been fetched.</summary>
        public FrdGamePartVideo part_video;
    }
}
