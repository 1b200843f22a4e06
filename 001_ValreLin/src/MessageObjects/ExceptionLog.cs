/*
 * Exception details in three numbered slots, each with a message, stack, source, data JSON, help
 * link and HResult, plus an assembly-qualified name and an actions JSON.
 */
namespace ValreLin.MessageObjects
{
    internal class ExceptionLog
    {
        /// <summary>
        /// Every string property starts as empty, so an unfilled slot gives "" and never null;
        /// HResult1 to HResult3 keep their default of 0.
        /// </summary>
        public ExceptionLog()
        {
            AssemblyQualifiedName = string.Empty;
            Message1 = string.Empty;
            Message2 = string.Empty;
            Message3 = string.Empty;
            Stack1 = string.Empty;
            Stack2 = string.Empty;
            Stack3 = string.Empty;
            Source1 = string.Empty;
            Source2 = string.Empty;
            Source3 = string.Empty;
            Data1Json = string.Empty;
            Data2Json = string.Empty;
            Data3Json = string.Empty;
            HelpLink1 = string.Empty;
            HelpLink2 = string.Empty;
            HelpLink3 = string.Empty;
            ActionsJson = string.Empty;
        }

        public string AssemblyQualifiedName { get; set; }
        public string Message1 { get; set; }
        public string Message2 { get; set; }
        public string Message3 { get; set; }
        public string Stack1 { get; set; }
        public string Stack2 { get; set; }
        public string Stack3 { get; set; }
        public string Source1 { get; set; }
        public string Source2 { get; set; }
        public string Source3 { get; set; }
        public string Data1Json { get; set; }
        public string Data2Json { get; set; }
        public string Data3Json { get; set; }
        public string HelpLink1 { get; set; }
        public string HelpLink2 { get; set; }
        public string HelpLink3 { get; set; }
        public int HResult1 { get; set; }
        public int HResult2 { get; set; }
        public int HResult3 { get; set; }
        public string ActionsJson { get; set; }
    }
}
