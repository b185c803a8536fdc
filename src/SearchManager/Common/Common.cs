namespace SearchManager.Common
{
    /// <summary>
    ///  파일 Command 형식
    /// </summary>
    public enum eCommandType
    {
        /// <summary>
        ///  추가
        /// </summary>
        eAdd,

        /// <summary>
        ///  보기
        /// </summary>
        eView,

        /// <summary>
        ///  편집
        /// </summary>
        eEdit,

        /// <summary>
        ///  다운로드
        /// </summary>
        eDownload,

        /// <summary>
        ///  체크아웃
        /// </summary>
        eCheckout,

        /// <summary>
        ///  체크인
        /// </summary>
        eCheckin,

        /// <summary>
        ///  체크아웃 취소
        /// </summary>
        eCancelCheckout,

        /// <summary>
        ///  문서 삭제
        /// </summary>
        eDelete
    }

    /// <summary>
    ///  파일 리스트 보여주기 형식
    /// </summary>
    public enum eFileListViewType
    {
        /// <summary>
        ///  특대
        /// </summary>
        eExtraLarge,

        /// <summary>
        ///  큰
        /// </summary>
        eLarge,

        /// <summary>
        ///  중간
        /// </summary>
        eMedium,

        /// <summary>
        ///  작은
        /// </summary>
        eSmall,

        /// <summary>
        ///  목록형으로
        /// </summary>
        eList,

        /// <summary>
        ///  세부 정보
        /// </summary>
        eDetail
    }

    /// <summary>
    /// 라이센스 상태
    /// </summary>
    public enum eLicenseStatus
    {
        /// <summary>
        ///  현재 인증 없음
        /// </summary>
        eNone,

        /// <summary>
        ///  인증 만료
        /// </summary>
        eDead,

        /// <summary>
        ///  참여
        /// </summary>
        eAlive,

        /// <summary>
        ///  크랙
        /// </summary>
        eCrack,

        /// <summary>
        /// 무제한
        /// </summary>
        eInfinite
    }

    /// <summary>
    ///  라이센스 인식 방법
    /// </summary>
    public enum eLicenseType
    {
        /// <summary>
        /// 세상 어디에도 없음
        /// </summary>
        eNone,

        /// <summary>
        ///   ID박스
        /// </summary>
        eIDBox,

        /// <summary>
        ///   키코드
        /// </summary>
        eKeyCodeLicense,

        /// <summary>
        ///  CSW
        /// </summary>
        eCSW
    }
}
