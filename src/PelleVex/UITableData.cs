using System.Collections.Generic;
using UnityEngine;

namespace PelleVex
{
    /// <summary>
    /// Fills a grid with rows: one copy of the element (a hidden template row) per data row, made
    /// under the parent when needed and reused after, each cell of the row data applied to it.
    /// Rows beyond the data are hidden; the grid is laid out again after.
    /// </summary>
    public class UITableData
    {
        private UIGrid gridVar;

        private GameObject elementVar;

        private Transform parentVar;

        private List<GameObject> rowsVar = new List<GameObject>();

        public UITableData(UIGrid grid, GameObject element, Transform parent)
        {
            gridVar = grid;
            elementVar = element;
            parentVar = parent;
        }

        public void BindData(List<DefaultResource[]> data)
        {
            for (int i = 0; i < data.Count; i++)
            {
                if (i >= rowsVar.Count)
                {
                    GameObject row = Object.Instantiate(elementVar);
                    row.transform.parent = parentVar;
                    row.transform.localPosition = Vector3.zero;
                    row.transform.localScale = Vector3.one;
                    row.name = elementVar.name + i;
                    rowsVar.Add(row);
                }
                rowsVar[i].SetActive(true);
                foreach (DefaultResource cell in data[i])
                {
                    if (cell != null)
                    {
                        cell.Apply(rowsVar[i].transform);
                    }
                }
            }
            for (int i = data.Count; i < rowsVar.Count; i++)
            {
                rowsVar[i].SetActive(false);
            }
            if (gridVar != null)
            {
                gridVar.Reposition();
            }
        }
    }
}
