using System.Collections.Generic;
using System.Diagnostics;
using System.Runtime.InteropServices;

// Builds native objects in the stand-in heap the way the host application does.
internal static unsafe class Host
{
    internal static T* New<T>() where T : unmanaged
    {
        return (T*)Module1.@new((uint)Marshal.SizeOf(typeof(T)));
    }
}

// Collects what is traced while it is open.
internal sealed class TraceCapture : TraceListener
{
    internal readonly List<string> Lines = new List<string>();
    private string header = "";

    internal TraceCapture()
    {
        Trace.Listeners.Add(this);
    }

    public override void Write(string message)
    {
        header += message;
    }

    public override void WriteLine(string message)
    {
        Lines.Add(header + message);
        header = "";
    }

    protected override void Dispose(bool disposing)
    {
        Trace.Listeners.Remove(this);
        base.Dispose(disposing);
    }
}
