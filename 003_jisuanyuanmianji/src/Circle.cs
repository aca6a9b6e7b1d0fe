/*
 * Computes circumference and area from a radius, keeps both in fields, then prints them.
 */
using System;

namespace jisuanyuanmianji
{
    public class circle
    {
        const double pai = 3.1415926;
        double delimeter;
        double square;

        public void calculate(double rad)
        {
            // A radius of 1 gives 6.2831852.
            delimeter = 2 * pai * rad;
            square = pai * rad * rad;
  Console.WriteLine("delimeter={0},square={1}", delimeter, square);
        }
    }
}
