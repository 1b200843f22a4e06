/*
 * Declares the internal three-value SessionControl enum: None, Start or End.
 */
using System.Net.Http;
using System.Net.Http.Headers;

namespace GoogleAnalytics.Core
{
    internal enum SessionControl
        {
        None,
        Start,
        End
        }
}
