/*
 * Holds the list of saved filters, each a WindowsSearch, together with the program version, and
 * loads or saves them through FileIO with retries. Version is set from the running product version
 * both at construction and on every Save.
 */
using System;
using System.Collections.Generic;
using System.Xml.Serialization;
using CsSearchManager.Common;

namespace CsSearchManager.ManageData
{
    /// <summary>
    /// フィルター設定
    /// </summary>
    public class FilterSetting
    {
        /// <summary>バージョン</summary>
        public string Version = "";
        /// <summary>フィルターリスト</summary>
        [XmlElement]
        public List<WindowsSearch> FilterList = new List<WindowsSearch>();

        /// <summary>コンストラクタ</summary>
        public FilterSetting()
        {
            // 現在のバージョン設定
            Version = System.Windows.Forms.Application.ProductVersion;
        }

        /// <summary>
        /// フィルターを取得する。
        /// </summary>
        /// <param name="name">フィルター名称</param>
        public WindowsSearch GetFilter(string name)
        {
            foreach (WindowsSearch ws in FilterList)
            {
                // Names are compared exactly and case-sensitively; the first match wins, and null
                // is returned when none matches.
                if (ws.Name == name)
                {
                    return ws;
                }
            }

            return null;
        }

        #region static

        /// <summary>
        /// ファイルからロード
        /// </summary>
        /// <param name="filepath">ファイルパス</param>
        /// <param name="filtersetting">フィルター</param>
        /// <param name="errormsg">エラーメッセージ(出力)</param>
        public static bool Load(string filepath, ref FilterSetting filtersetting, out string errormsg)
        {
            errormsg = "";
            // Up to five attempts are made. A one-second pause follows each failure, including the
            // last, so a complete failure takes about five seconds, and errormsg holds the last
            // attempt's message.
            for (int i = 0; i < 5; i++)
            {
                if (FileIO.Load_FilterSetting(filepath, ref filtersetting, out errormsg))
                {
                    return true;
                }

                System.Threading.Thread.Sleep(1000);
            }
            return false;
        }

        /// <summary>
        /// ファイルへ保存
        /// </summary>
        /// <param name="filepath">ファイルパス</param>
        /// <param name="filtersetting">フィルター</param>
        /// <param name="errormsg">エラーメッセージ(出力)</param>
        public static bool Save(string filepath, FilterSetting filtersetting, out string errormsg)
        {
            errormsg = "";
            // The passed object's Version is overwritten, so the saved file records the running
            // version.
            filtersetting.Version = System.Windows.Forms.Application.ProductVersion;
            // Same five-attempt, one-second-pause loop as Load.
            for (int i = 0; i < 5; i++)
            {
                if (FileIO.Save_FilterSetting(filepath, filtersetting, out errormsg))
                {
                    return true;
                }

                System.Threading.Thread.Sleep(1000);
            }
            return false;
        }

        #endregion
    }
}
