/*
 * Serializable file record for SW documents that reports its own data type and extends the
 * related-file list with the document's external references.
 */
using System;
using System.Collections.Generic;
using System.IO;

using SearchManager.Common;
using SearchManager.ManageData;
using SearchManager.Control;

namespace SearchManager.ManageData
{
    [Serializable]
    public class SWFile : SearchManager.ManageData.File
    {
        public SWFile()
        {
        }
        public SWFile(string path) : base(path)
        {
        }

        public override eDataType DataType
        {
            get { return eDataType.eSWFile; }
        }


        public override List<string> GetRelationalFileList(bool srcfolder)
        {
            List<string> outputList = base.GetRelationalFileList(srcfolder);

            //外部参照ファイルリストを取得して、追加する
            SearchManager.ManageData.SWDocumentManager swDocMgr = new SWDocumentManager();
            // One flag picks both the search folder and the document path, so references are
            // sought under SrcPath or WorkPath and appended to the base list through ref.
            swDocMgr.InitSearchFolder(srcfolder, srcfolder ? SrcPath : WorkPath);
            swDocMgr.GetAllExternalReferences(srcfolder ? SrcPath : WorkPath, ref outputList);

            return outputList;
        }

        /// <summary>
        /// The documents recorded in the where-used table as referencing this file.
        /// </summary>
        public List<string> GetWhereUsedList()
        {
            // The lookup always uses SrcPath, whatever WorkPath holds.
            return SearchManager.Manager.ReferenceDB.GetWhereUsed(SrcPath);
        }
    }
}
