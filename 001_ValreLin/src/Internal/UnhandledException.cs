/*
 * Declares the internal callback signature for reporting an exception together with its sender.
 */
using System;

namespace ValreLin.Internal
{
    internal delegate void UnhandledException(object a_Sender, Exception a_Exception);
}
