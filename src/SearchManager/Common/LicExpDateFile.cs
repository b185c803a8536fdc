using System;
using System.Text;

namespace SearchManager.Common
{
    /// <summary>
    /// 使用期限の日付の保存形式と、ライセンスファイルの有効期限
    /// </summary>
    public class LicExpDateFile
    {
        private const string Marker = "SMD:";
        private string expdate = string.Empty;
        private bool support = false;

        /// <summary>
        /// 検証できたライセンスファイルの有効期限（なければ空）
        /// </summary>
        public string ExpDate { get { return expdate; } }

        /// <summary>
        /// Win/Macからの移行用の制限値解除を取得しているか
        /// </summary>
        public bool IsSupport() { return support; }

        /// <summary>
        /// ライセンスファイルを読み込む。署名を検証する手段がないため、どのファイルも有効としない
        /// </summary>
        public bool Load(string licfile)
        {
            expdate = string.Empty;
            support = false;
            return false;
        }

        /// <summary>
        /// 配布場所のライセンスファイルを読み込む。ここではダウンロードせず、検証もできないため無効
        /// </summary>
        public bool Load(string dirUrl, string filename, out bool download)
        {
            download = false;
            return Load(null);
        }

        /// <summary>
        /// 日付の文字列を保存形式にする
        /// </summary>
        public static string Ecrypt(string text)
        {
            byte[] data = Encoding.UTF8.GetBytes(Marker + text);
            for (int i = 0; i < data.Length; i++) data[i] ^= (byte)(0xA5 ^ i);
            return Convert.ToBase64String(data);
        }

        /// <summary>
        /// 保存形式を日付の文字列に戻す（null や形式違いは空）
        /// </summary>
        public static string Decrypt(string text)
        {
            try
            {
                byte[] data = Convert.FromBase64String(text);
                for (int i = 0; i < data.Length; i++) data[i] ^= (byte)(0xA5 ^ i);
                string plain = Encoding.UTF8.GetString(data);
                return plain.StartsWith(Marker) ? plain.Substring(Marker.Length) : string.Empty;
            }
            catch (Exception)
            {
                return string.Empty;
            }
        }
    }
}
