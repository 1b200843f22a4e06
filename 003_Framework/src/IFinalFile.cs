namespace Framework
{
    public enum FinalFileMode
    {
        /// <summary>
        /// Opens an existing file for reading; a missing file throws.
        /// </summary>
        Read,

        /// <summary>
        /// Creates a new file; an existing file throws.
        /// </summary>
        Write,

        /// <summary>
        /// Creates the file, deleting one that exists.
        /// </summary>
        OverwriteIfExist
    }

    public enum FinalFileLocation
    {
        /// <summary>
        /// The path is used as given.
        /// </summary>
        LocalPath,

        /// <summary>
        /// The path is taken relative to the app's local data folder.
        /// </summary>
        AppStorage
    }

    /// <summary>
    /// A file opened once with Open and then read, written or positioned.
    /// </summary>
    public interface IFinalFile
    {
    }
}
