namespace FileShredderWrap
{
    /// <summary>
    /// Integer values are stored in the settings file, so the order must not change.
    /// </summary>
    public enum CDriveType { CRemovable, CSSD, CFlashDisk, CHDD }

    public enum CAlgorithmType { CNo, CZero1Iteration, CZero5Iterations, CZero7Iterations, CZero33Iterations, CUserPattern, CZeroOnce, CZero, CZeroTwice, CFastShredderTrim, CTest, CGost }

    public class CDriveInfo
    {
        public CDriveType DriveType { get; set; }
    }
}
