// Stand-in for the maker's LicExpDateFile.dll: the stored form of the trial dates (own encoding,
// not the library's) and the licence files, which can't be verified here and so are never valid.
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
        /// 保存形式を日付の文字列に戻す（null や空は空、ここで保存した日付の数値でなければ "0" = 期限切れの日）
        /// </summary>
        public static string Decrypt(string text)
        {
            if (string.IsNullOrEmpty(text))
                return string.Empty;
            try
            {
                byte[] data = Convert.FromBase64String(text);
                for (int i = 0; i < data.Length; i++) data[i] ^= (byte)(0xA5 ^ i);
                string plain = Encoding.UTF8.GetString(data);
                double date;
                if (plain.StartsWith(Marker) && double.TryParse(plain.Substring(Marker.Length), out date))
                    return plain.Substring(Marker.Length);
            }
            catch (Exception)
            {
            }
            return "0";
        }
    }
}
