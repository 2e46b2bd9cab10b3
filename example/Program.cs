/*
 * Turns on logging of error, warning and info messages to the file named by the first argument,
 * then prints the combined mode as an integer and the call's result.
 */
using System;
using Gui;
using static Gui.NativeMethods;

// Usage: dotnet run --project example -- <log file> [append]
var mode = INSTALLLOGMODE.ERROR | INSTALLLOGMODE.WARNING | INSTALLLOGMODE.INFO;
// Only a second argument of exactly "append" selects appending; a missing or different one selects
// no attributes.
var attributes = args.Length > 1 && args[1] == "append"
    ? INSTALLLOGATTRIBUTES.INSTALLLOGATTRIBUTES_APPEND
    : INSTALLLOGATTRIBUTES.INSTALLLOGATTRIBUTES_NONE;
uint result = NativeMethods.MsiEnableLog(mode, args[0], attributes);
Console.WriteLine($"mode {(int)mode}, result {result}");
