using System.Collections.Generic;

namespace RenvoVio.BaseCom
{
    /// <summary>
    /// The player's friend-table records as the friend hall gives them: the list of records,
    /// each record's hands and each hand's video (by its video code). The Start* requests go to
    /// the hall; they return 0 when sent and 1 when the hall link is down (the caller then logs
    /// in to the friend hall and asks again). The answers are stored here with Add*.
    /// </summary>
    public static class FrdGameRecList
    {
        private static readonly object sync = new object();
        private static readonly Dictionary<int, FrdGameRecObj> recs = new Dictionary<int, FrdGameRecObj>();
        private static readonly Dictionary<string, FrdGameRecPartItem> parts = new Dictionary<string, FrdGameRecPartItem>();

        public static int StartGetGameRecList()
        {
            return GameClient.SendHallRequestOk("FRECLIST") ? 0 : 1;
        }

        public static int StartGetGameRecPartInfo(int rec_id)
        {
            return GameClient.SendHallRequestOk("FRECPART", rec_id) ? 0 : 1;
        }

        public static int StartGetGameRecPartVideo(string video_code)
        {
            if (string.IsNullOrEmpty(video_code))
                return -1;
            return GameClient.SendHallRequestOk("FRECVIDEO", video_code) ? 0 : 1;
        }

        /// <summary>The records, newest first.</summary>
        public static List<FrdGameRecObj> GetFrdGameRecList()
        {
            lock (sync)
            {
                List<FrdGameRecObj> l = new List<FrdGameRecObj>(recs.Values);
                l.Sort((a, b) => b.rec_id.CompareTo(a.rec_id));
                return l;
            }
        }

        public static FrdGameRecObj GetFrdGameRecObj(int rec_id)
        {
            lock (sync)
            {
                FrdGameRecObj r;
                return recs.TryGetValue(rec_id, out r) ? r : null;
            }
        }

        public static FrdGameRecPartItem GetFrdGamePartItem(string video_code)
        {
            if (video_code == null)
                return null;
            lock (sync)
            {
                FrdGameRecPartItem p;
                return parts.TryGetValue(video_code, out p) ? p : null;
            }
        }

        /// <summary>Stores a record (replacing one with its id) and the hands it holds.</summary>
        public static void AddGameRec(FrdGameRecObj rec)
        {
            lock (sync)
            {
                recs[rec.rec_id] = rec;
                foreach (FrdGameRecPartItem p in rec.part_list)
                    AddPart(p);
            }
        }

        /// <summary>Stores a hand; a hand already stored keeps its video when the new one has none.</summary>
        public static void AddPart(FrdGameRecPartItem part)
        {
            lock (sync)
            {
                FrdGameRecPartItem old;
                if (part.part_video == null && parts.TryGetValue(part.video_code, out old))
                    part.part_video = old.part_video;
                parts[part.video_code] = part;
            }
        }

        public static void Clear()
        {
            lock (sync)
            {
                recs.Clear();
                parts.Clear();
            }
        }
    }
}
