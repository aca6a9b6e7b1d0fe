/*
 * Creates one object of each employee subclass, then calls Salary through the base type so that
 * each object's override runs.
 */
using System;

namespace Variables
{
    class Program
    {
        static void Main(string[] args)
        {
            employee[] a = new employee[4];
            a[0] = new senior("na", "a1", "bd1");
            a[1] = new programmer("nb", "a2", "bd2");
            a[2] = new secretary("nc", "a3", "bd3");
            a[3] = new dustman("nd", "a4", "bd4");
            // The constructors have already printed the four labels, so those lines come before
            // any salary line.
            for (int i = 0; i < a.Length; i++)
                a[i].Salary();
            Console.ReadLine();
        }
    }
}
