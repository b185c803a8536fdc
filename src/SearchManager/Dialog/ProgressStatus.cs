/*
 * Carries one progress report, prompt or outcome between threads. Status says what is being asked
 * for, such as showing progress, confirming an overwrite or reporting an error. Result holds the
 * answer or final outcome, and Value carries the message or path that goes with it. Each static
 * factory returns a new instance with its fields already set. The fields are volatile, so a write
 * made on one thread is seen by reads on another.
 */
using System;

namespace SearchManager.Dialog
{
    /// <summary>
    /// プログレス状態管理
    /// </summary>
    public class ProgressStatus
    {
        /// <summary>
        /// ステータス
        /// </summary>
        public enum eStatus
        {
            eNone,      // 要求無し
            eCompleted, // 完了
            eProgress,  // プログレス
            eOverwride, // 上書き要求
            eError,     // エラー
        }

        /// <summary>
        /// 終了結果
        /// </summary>
        public enum eRresult
        {
            eNone,      // 停止中
            eCompleted, // 正常終了
            eWait,      // 要求待機中
            eOverwride, // 上書きする
            eRetry,     // 再試行する
            eSkip,      // スキップする
            eAbort,     // 中断する
        }

        /// <summary>
        /// Volatile makes each field's reads and writes visible across threads, but the fields are
        /// not updated as one unit, so a reader may see some fields changed before others.
        /// </summary>
        public volatile eStatus Status = eStatus.eNone;
        public volatile eRresult Result = eRresult.eNone;
        /// <summary>
        /// No factory sets AllResult, so it is eNone in every instance they create.
        /// </summary>
        public volatile eRresult AllResult = eRresult.eNone;
        public volatile string Value = String.Empty;
        public volatile string ErrorMsg = string.Empty;

        /// <summary>
        /// プログレス表示
        /// </summary>
        /// <param name="message"></param>
        /// <returns></returns>
        public static ProgressStatus CreateProgress(String message)
        {
            ProgressStatus status = new ProgressStatus();

            status.Status = eStatus.eProgress;
            status.Result = eRresult.eNone;
            // Value holds display text here, but a path in CreateOverwrite and CreateError.
            status.Value = message;

            return status;
        }

        /// <summary>
        /// 上書き確認
        /// </summary>
        /// <param name="path"></param>
        /// <returns></returns>
        public static ProgressStatus CreateOverwrite(String path)
        {
            ProgressStatus status = new ProgressStatus();

            status.Status = eStatus.eOverwride;
            status.Result = eRresult.eNone;
            status.Value = path;

            return status;
        }

        /// <summary>
        /// エラー表示
        /// </summary>
        /// <param name="path"></param>
        /// <param name="errmsg"></param>
        /// <returns></returns>
        public static ProgressStatus CreateError(String path, String errmsg)
        {
            ProgressStatus status = new ProgressStatus();

            status.Status = eStatus.eError;
            status.Result = eRresult.eNone;
            status.ErrorMsg = errmsg;
            status.Value = path;

            return status;
        }


        /// <summary>
        /// 強制終了
        /// </summary>
        /// <returns></returns>
        public static ProgressStatus CreateAbort(String errmsg)
        {
            ProgressStatus status = new ProgressStatus();

            // An abort is signalled through Result while Status stays eNone, so it shows up only
            // when Result is checked.
            status.Status = eStatus.eNone;
            status.Result = eRresult.eAbort;
            status.ErrorMsg = errmsg;

            return status;
        }


        /// <summary>
        /// 完了
        /// </summary>
        /// <returns></returns>
        public static ProgressStatus CreateCompleted()
        {
            ProgressStatus status = new ProgressStatus();

            // Only this factory sets both Status and Result to eCompleted; the others leave Result
            // at eNone or set only Result.
            status.Status = eStatus.eCompleted;
            status.Result = eRresult.eCompleted;

            return status;
        }

    }

}
