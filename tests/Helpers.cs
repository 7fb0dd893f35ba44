using System;
using System.IO;
using Xunit;

// The engine stand-in is one global state: the tests run one at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

static class Printed
{
    /// <summary>What the game printed while the action ran.</summary>
    public static string During(Action action)
    {
        TextWriter console = Console.Out;
        StringWriter printed = new StringWriter();
        Console.SetOut(TextWriter.Synchronized(printed));
        try
        {
            action();
        }
        finally
        {
            Console.SetOut(console);
        }
        return printed.ToString();
    }
}
