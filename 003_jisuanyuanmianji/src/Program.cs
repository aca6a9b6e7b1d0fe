/*
 * Reads a radius from the console, has circle print its results, then waits for one more line
 * before exiting.
 */
using System;

namespace jisuanyuanmianji
{
    class Program
    {
        static void Main(string[] args)
        {
            double r;
            circle circle = new circle();
            r = Convert.ToDouble(Console.ReadLine());
            circle.calculate(r);
            Console.ReadLine();
        }
    }
}
