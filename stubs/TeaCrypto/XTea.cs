/*
 * Deciphers Base64 data in 8-byte blocks with 32 XTEA rounds, keyed by the key's first sixteen
 * characters as UTF-8, trimming trailing zero characters.
 */
using System;
using System.Text;

// Stand-in for the outside XTEA library: Decrypt only, as frMain calls it.
namespace TeaCrypto
{
    public class XTea
    {
        /// <summary>Base64 data, deciphered with XTEA (32 cycles) under the first 16 bytes of key.</summary>
        public string Decrypt(string data, string key)
        {
            byte[] b = Convert.FromBase64String(data);
            if (b.Length == 0 || b.Length % 8 != 0) { throw new ArgumentException("XTEA data must be whole 8-byte blocks"); }
            byte[] kb = new byte[16];
            Encoding.UTF8.GetBytes(key, 0, Math.Min(key.Length, 16), kb, 0);
            uint[] k = new uint[4];
            for (int i = 0; i < 4; i++) { k[i] = BitConverter.ToUInt32(kb, i * 4); }
            for (int i = 0; i < b.Length; i += 8)
            {
                uint v0 = BitConverter.ToUInt32(b, i), v1 = BitConverter.ToUInt32(b, i + 4);
                const uint delta = 0x9E3779B9;
                uint sum = unchecked(delta * 32);
                for (int r = 0; r < 32; r++)
                {
                    unchecked
                    {
                        v1 -= (((v0 << 4) ^ (v0 >> 5)) + v0) ^ (sum + k[(sum >> 11) & 3]);
                        sum -= delta;
                        v0 -= (((v1 << 4) ^ (v1 >> 5)) + v1) ^ (sum + k[sum & 3]);
                    }
                }
                BitConverter.GetBytes(v0).CopyTo(b, i);
                BitConverter.GetBytes(v1).CopyTo(b, i + 4);
            }
            return Encoding.UTF8.GetString(b).TrimEnd('\0');
        }
    }
}
