/*
 * Decrypts XOR-encrypted asset bundle bytes and hands them to Unity's asynchronous in-memory
 * bundle loader; the constructor reads the key from a text resource first.
 */
using System;
using UnityEngine;
using System.Text;
namespace PelleVex
{
    public class AssetBundleService : IDisposable
    {
        const string resKeyRes = "Assetbundle/Res_ke_y";
        private byte[] key;
        public AssetBundleService()
        {
            Init();
        }

        public void Dispose()
        {
        }

        private void Init()
        {
            TextAsset ta = Resources.Load(resKeyRes) as TextAsset;
            // Key bytes are the UTF-8 encoding of the resource's text.
            key = System.Text.Encoding.UTF8.GetBytes(ta.text);
        }

        public AssetBundleCreateRequest LoadAssetBundleFromMemoryAsyncInZip(AssetBundle b)
        {
            return AssetBundle.LoadFromMemoryAsync(DecryptInZip((b.mainAsset as TextAsset).bytes));
        }
        public AssetBundleCreateRequest LoadAssetBundleFromMemoryAsync(byte[] dt)
        {
            return AssetBundle.LoadFromMemoryAsync(Decrypt(dt));
        }

        /// <summary>
        /// XORs only the first min(key, data) bytes, in place; a 16-byte key over 1000 bytes leaves
        /// bytes 16 to 999 untouched.
        /// </summary>
        private byte[] Decrypt(byte[] dt)
        {
            int len = key.Length;
            if (dt.Length < key.Length)
                len = dt.Length;
            for (int i = 0; i < len; i++)
                dt[i] ^= key[i];
            return dt;
        }
        /// <summary>
        /// XORs every byte into a new array, cycling the key: with a 16-byte key, byte 17 uses
        /// key[1].
        /// </summary>
        private byte[] DecryptInZip(byte[] ct)
        {
            int num = 0;
            byte[] bytes = new byte[ct.Length];
            foreach (byte b in ct)
            {
                bytes[num] = b;
                bytes[num] = (byte)(bytes[num] ^ key[num % key.Length]);
                num++;
            }
            return bytes;
        }
    }
}
