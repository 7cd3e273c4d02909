/*
 * Builds the record screen from two hidden template rows. Func_InitView must run first, since it
 * finds both panels and hides the templates. Func_ShowRecords fills the list grid with one row per
 * record and hides the detail panel. Func_ShowParts shows the detail panel over the list, with one
 * row per hand. Each fill removes the rows of the previous one. Row clicks raise recordVar with
 * the record id or playVar with the hand's video code, and each hand's share button raises
 * shareVar.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using RenvoVio.BaseCom;

namespace PelleVex
{
    /// <summary>
    /// The friend-table record screen: the records (list/grid, one row a record: game and room, time, players'
    /// totals) and a record's hands (detail/grid: hand, players' scores, its share button). Rows are copies of each
    /// grid's "item"; a row's click and the buttons are passed to GARecordMediator through the events.
    /// </summary>
    public class GARecordView : GAViewBase
    {
        private Transform listVar;
        private Transform detailVar;

        public event Action closeVar;
        public event Action<int> recordVar;
        public event Action<string> playVar;
        public event Action<string> shareVar;

        public GARecordView(UIAsset asset)
            : base(asset)
        {
        }

        protected override void Func_InitView()
        {
            base.Func_InitView();
            listVar = _view.transform.Find("list");
            detailVar = _view.transform.Find("detail");
            // Close only raises closeVar for the mediator. Back only hides the detail panel,
            // leaving the list underneath as it was.
            Func_Bind(_view.transform.Find("btnClose").gameObject, () => closeVar());
            Func_Bind(detailVar.Find("btnBack").gameObject, () => detailVar.gameObject.SetActive(false));
            // Both grid items are templates that stay hidden; Func_Fill clones them.
            listVar.Find("grid/item").gameObject.SetActive(false);
            detailVar.Find("grid/item").gameObject.SetActive(false);
            detailVar.gameObject.SetActive(false);
        }

        public void Func_ShowRecords(List<FrdGameRecObj> recs)
        {
            detailVar.gameObject.SetActive(false);
            Func_Fill(listVar, recs.Count, (row, i) =>
            {
                FrdGameRecObj rec = recs[i];
                Func_SetText(row, "name", rec.gamename + " " + rec.roomnum);
                Func_SetText(row, "time", rec.game_time);
                Func_SetText(row, "score", Func_Scores(rec, rec.view_total_score));
                // rec is a local of this lambda call, so each row's click passes its own rec_id.
                Func_Bind(row, () => recordVar(rec.rec_id));
            });
        }

        public void Func_ShowParts(FrdGameRecObj rec)
        {
            detailVar.gameObject.SetActive(true);
            Func_Fill(detailVar, rec.part_list.Count, (row, i) =>
            {
                FrdGameRecPartItem part = rec.part_list[i];
                // part_index is shown one-based, so index 0 is displayed as 1.
                Func_SetText(row, "name", rec.gamename + " " + (part.part_index + 1));
                Func_SetText(row, "score", Func_Scores(rec, part.view_part_score));
                Func_Bind(row, () => playVar(part.video_code));
                Func_Bind(row.transform.Find("btnShare").gameObject, () => shareVar(part.video_code));
            });
        }

        /// <summary>Makes count rows under the panel's grid from its item, in place of the rows shown before.</summary>
        private static void Func_Fill(Transform panel, int count, Action<GameObject, int> fill)
        {
            Transform grid = panel.Find("grid");
            GameObject item = grid.Find("item").gameObject;
            // Walks backwards because DestroyImmediate removes a child at once, shifting the
            // indices of the later ones. The template is the only child kept.
            for (int i = grid.childCount - 1; i >= 0; i--)
            {
                if (grid.GetChild(i).gameObject != item)
                    UnityEngine.Object.DestroyImmediate(grid.GetChild(i).gameObject);
            }
            for (int i = 0; i < count; i++)
            {
                // Clones start inactive because the template is inactive, hence the SetActive
                // call. Rows are named by index, so a count of 3 gives rows "0", "1" and "2".
                GameObject row = NGUITools.AddChild(grid.gameObject, item);
                row.name = i.ToString();
                row.SetActive(true);
                fill(row, i);
            }
        }

        private static string Func_Scores(FrdGameRecObj rec, int[] scores)
        {
            List<string> l = new List<string>();
            // Pairs names with scores up to the shorter array. Names A, B, C with scores 10 and -5
            // give "A 10  B -5".
            for (int i = 0; i < scores.Length && i < rec.view_player_uname.Length; i++)
                l.Add(rec.view_player_uname[i] + " " + scores[i]);
            return string.Join("  ", l.ToArray());
        }

        private static void Func_SetText(GameObject row, string path, string text)
        {
            row.transform.Find(path).GetComponent<UILabel>().text = text;
        }

        private static void Func_Bind(GameObject button, Action action)
        {
            // Assigns onClick rather than adding to it, so binding a button again replaces its
            // earlier handler.
            UIEventListener.Get(button).onClick = delegate (GameObject go) { action(); };
        }
    }
}
