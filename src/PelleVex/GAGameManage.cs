using System.Collections.Generic;
using UnityEngine;

namespace PelleVex
{
    /// <summary>
    /// Materials of the mahjong tiles and table signs, one per face (card id or sign name) and
    /// kind: normal, tip (a tile the help points at, tinted) and alpha (the last discard, faded).
    /// Each is made once and shared.
    /// </summary>
    public class GAGameManage
    {
        private static GAGameManage _instance;

        private readonly Dictionary<string, Material> _normalVar = new Dictionary<string, Material>();
        private readonly Dictionary<string, Material> _tipVar = new Dictionary<string, Material>();
        private readonly Dictionary<string, Material> _alphaVar = new Dictionary<string, Material>();

        public static GAGameManage InstanceVar
        {
            get
            {
                if (_instance == null)
                {
                    _instance = new GAGameManage();
                }
                return _instance;
            }
        }

        public Material Func_GetNormalMaterial(string face)
        {
            return Get(_normalVar, face, Color.white);
        }

        public Material Func_GetTipMaterial(string face)
        {
            return Get(_tipVar, face, new Color(1f, 1f, 0.5f, 1f));
        }

        public Material Func_GetAlphaMaterial(string face)
        {
            return Get(_alphaVar, face, new Color(1f, 1f, 1f, 0.5f));
        }

        private static Material Get(Dictionary<string, Material> cache, string face, Color color)
        {
            if (face == null)
            {
                face = string.Empty;
            }
            Material material;
            if (!cache.TryGetValue(face, out material))
            {
                material = new Material(Shader.Find("Unlit/Transparent"));
                material.name = face;
                material.color = color;
                cache[face] = material;
            }
            return material;
        }
    }
}
