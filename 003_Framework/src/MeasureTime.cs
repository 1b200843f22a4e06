using System;
using System.Diagnostics;

namespace Framework
{
    /// <summary>
    /// Logs how long the block of a using statement took, e.g. "AutoGrowArray copy time 3 ms".
    /// </summary>
    public class MeasureTime : IDisposable
    {
        private readonly string _Name;
        private readonly Stopwatch _Stopwatch = Stopwatch.StartNew();

        public MeasureTime(string a_Name)
        {
            _Name = a_Name;
        }

        public void Dispose()
        {
            Lib.Log(_Name + _Stopwatch.ElapsedMilliseconds + " ms");
        }
    }
}
