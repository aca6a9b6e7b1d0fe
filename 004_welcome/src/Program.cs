/*
 * Prints one fixed greeting to the console and exits, ignoring arguments.
 */
using System;

namespace welcome
{
    class Program
    {
        static void Main(string[] args)
        {
            Console.WriteLine("欢迎您光临！");
        }
    }
}
