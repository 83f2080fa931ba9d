// Stand-in for the BrariVo app, which is not part of this project. The installer writes this
// program as its payload and starts it after an install; it only says that it ran.
using System;

static class Program
{
    static void Main(string[] args)
    {
        Console.WriteLine("BrariVo started in " + AppDomain.CurrentDomain.BaseDirectory + " with arguments: " + string.Join(" ", args));
    }
}
