using System;
using System.Collections.Generic;
using System.IO;

using CsSearchManager.Common;
using CsSearchManager.ManageData;
using CsSearchManager.Control;

namespace CsSearchManager.ManageData
{
    [Serializable]
    public class SWFile : CsSearchManager.ManageData.File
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


        /// <summary>
        /// Adds the files the CAD document references externally to the base list, searching either
        /// the source or the working copy of the pair.
        /// </summary>
        public override List<string> GetRelationalFileList(CsSearchManager.Control.BackgroundWorkerForward worker, bool srcfolder)
        {
            List<string> outputList = base.GetRelationalFileList(worker, srcfolder);

            //外部参照ファイルリストを取得して、追加する
            CsSearchManager.ManageData.SWDocumentManager swDocMgr = new SWDocumentManager();
            // The search folder must be set before references are resolved, and it must name the
            // same side (source or work) as the path being read.
            swDocMgr.InitSearchFolder(srcfolder, srcfolder ? SrcPath : WorkPath);
            // The list is passed by ref so the references are appended to the entries the base
            // class already collected.
            swDocMgr.GetAllExternalReferences( worker, srcfolder ? SrcPath : WorkPath, ref outputList);

            return outputList;
        }
    }
}
