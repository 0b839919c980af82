/*
 * Pairs the path being shredded with an integer progress value; both are set only by the
 * constructor.
 */
namespace FileShredder.Core
{
    public struct ShreddingStateChange
    {
        public ShreddingStateChange(string path, int progress)
        {
            PathInProgress = path;
            Progress       = progress;
        }

        public string PathInProgress { get; private set; }
        public int    Progress       { get; private set; }
    }
}
