/*
 * Extends GameObjectDownloader so that views from the no-argument and bool Get overloads come out
 * on layer 5 with their NGUI fonts assigned. ResetFont first puts the whole hierarchy on that
 * layer. It then fills in fonts for UILabel and UIPopupList components, using the shared
 * GAGameFont instance.
 */
using UnityEngine;
using System;
using XLua;

namespace PelleVex
{
    [Hotfix]
    public class NguiDownloader : GameObjectDownloader
    {
        public NguiDownloader(DownloadManager.Pipe pipe, string sName, string sUrl, int nVersion, ThreadPriority priority, Action<string> UserPostProcess)
            : base(pipe, sName, sUrl, nVersion, priority, UserPostProcess)
        {
        }

        public override GameObject Get()
        {
            GameObject view = base.Get();
            ResetFont(view);

            return view;
        }

        public override GameObject Get(bool active)
        {
            GameObject view = base.Get(active);
            ResetFont(view);

            return view;
        }

        void ResetFont(GameObject view)
        {
            // The root is set here because SetLayer visits only the descendants.
            view.layer = 5;
            SetLayer(view.transform);
            // Passing true includes labels on inactive children.
            UILabel[] labels = view.GetComponentsInChildren<UILabel>(true);

            foreach (UILabel label in labels)
            {
                if (label.trueTypeFont == null)
                {
                    if (label.bitmapFont == null)
                    {
                        // A label with no font gets the bitmap titleFontVar if its name ends in
                        // "_TF" or its tag is "Font", and the TrueType fontVar otherwise.
                        if (label.name.EndsWith("_TF") || label.tag.Equals("Font"))
                        {
                            label.bitmapFont = GAGameFont.InstanceVar.titleFontVar;
                        }
                        else
                        {
                            label.trueTypeFont = GAGameFont.InstanceVar.fontVar;
                        }
                    }
                }
                else
                {
                    // A TrueType font whose name differs from fontVar, on a label with no bitmap
                    // font, is swapped for the bitmap titleFontVar.
                    if (!label.trueTypeFont.name.Equals(GAGameFont.InstanceVar.fontVar.name))
                    {
                        if (label.bitmapFont == null)
                        {

                            label.trueTypeFont = null;
                            label.bitmapFont = GAGameFont.InstanceVar.titleFontVar;
                        }

                    }
                }
            }

            UIPopupList[] inputs = view.GetComponentsInChildren<UIPopupList>(true);
            foreach (UIPopupList input in inputs)
            {
                // Popup lists get fontVar only when they have no font at all and are tagged
                // "Font"; all others are left unchanged.
                if (input.trueTypeFont == null && input.bitmapFont == null)
                {
                    if (input.tag.Equals("Font"))
                    {
                        input.trueTypeFont = GAGameFont.InstanceVar.fontVar;
                    }
                }
            }

        }

        /// <summary>
        /// Depth-first recursion that sets every descendant's layer, at any depth, to 5.
        /// </summary>
        void SetLayer(Transform root)
        {
            foreach (Transform child in root)
            {
                child.gameObject.layer = 5;
                SetLayer(child);
            }
        }

    }
}
