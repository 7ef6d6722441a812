// Stand-in for Code Stage's Anti-Cheat Toolkit ObscuredPrefs: ints kept in PlayerPrefs under an
// obscured key with an obscured value (xor with a fixed secret, then base64), so PlayerPrefs never
// shows the plain key or value. A value copied to another key, or edited, reads as missing.
using System;
using System.Globalization;
using System.Text;
using UnityEngine;

namespace CodeStage.AntiCheat.ObscuredTypes
{
    public static class ObscuredPrefs
    {
        static readonly byte[] secret = Encoding.UTF8.GetBytes("e3d-ObscuredPrefs-standin");

        public static void SetInt(string key, int value) =>
            PlayerPrefs.SetString(Hide(key), Xor(key + "=" + value.ToString(CultureInfo.InvariantCulture), key));

        public static int GetInt(string key) => GetInt(key, 0);
        public static int GetInt(string key, int defaultValue)
        {
            string stored = PlayerPrefs.GetString(Hide(key), string.Empty);
            string plain = stored.Length == 0 ? null : Unxor(stored, key);
            int v;
            return plain != null && plain.StartsWith(key + "=", StringComparison.Ordinal)
                && int.TryParse(plain.Substring(key.Length + 1), NumberStyles.Integer, CultureInfo.InvariantCulture, out v) ? v : defaultValue;
        }

        public static bool HasKey(string key) => PlayerPrefs.HasKey(Hide(key));
        public static void Save() => PlayerPrefs.Save();

        static string Hide(string key) => "~" + Xor(key, string.Empty);

        static string Xor(string text, string salt) => Convert.ToBase64String(Mix(Encoding.UTF8.GetBytes(text), salt));

        static string Unxor(string stored, string salt)
        {
            try { return Encoding.UTF8.GetString(Mix(Convert.FromBase64String(stored), salt)); }
            catch (FormatException) { return null; }
        }

        static byte[] Mix(byte[] data, string salt)
        {
            byte[] s = Encoding.UTF8.GetBytes(salt);
            byte[] r = new byte[data.Length];
            for (int i = 0; i < data.Length; i++)
                r[i] = (byte)(data[i] ^ secret[i % secret.Length] ^ (s.Length > 0 ? s[i % s.Length] : 0) ^ (i * 31));
            return r;
        }
    }
}
