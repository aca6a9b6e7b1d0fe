/*
 * Stores an employee's name, address and birthday, plus a salary that subclasses fill in. Each of
 * the four subclasses passes the three strings to the base constructor, prints its own label, and
 * overrides Salary to assign a fixed amount and print it. The salary field stays 0 until an
 * override of Salary runs, and the base Salary only prints a placeholder line.
 */
using System;

namespace Variables
{
    public class employee
    {
        internal string name;
        internal string address;
        internal string birthday;
        /// <summary>
        /// No constructor sets this, so it reads 0 until a subclass's Salary assigns it.
        /// </summary>
        internal double salary;
        public employee(string name, string address, string birthday)
        {
            this.name = name;
            this.address = address;
            this.birthday = birthday;
        }
        public virtual void Salary()
        {
            Console.WriteLine("for overriding");
        }
    }
    public class senior : employee
    {
        /// <summary>
        /// The base constructor runs first, so the fields are already stored when "senior" is
        /// printed.
        /// </summary>
        public senior(string name, string address, string birthday)
            : base(name, address, birthday)
        {
            Console.WriteLine("senior");
        }
        public override void Salary()                                        //侧写父类方法，"覆盖"
        {
            // Each call assigns the same fixed value, so calling Salary again still gives 10000.
            salary = 10000;
            Console.WriteLine("the salary for senoir {0} is{1}", name, salary);
        }
    }
    public class programmer : employee
    {
        public programmer(string name, string address, string birthday)
            : base(name, address, birthday)
        {
            Console.WriteLine("programmer");
        }
        public override void Salary()                                        //侧写父类方法，"覆盖"
        {
            salary = 5000;
            Console.WriteLine("the salary for programmer is{0}", salary);
        }
    }
    public class secretary : employee
    {
        public secretary(string name, string address, string birthday)
            : base(name, address, birthday)
        {
            Console.WriteLine("secretary");
        }
        public override void Salary()                                        //侧写父类方法，"覆盖"
        {
            salary = 2000;
            Console.WriteLine("the salary for secretary is{0}", salary);
        }
    }
    public class dustman : employee
    {
        public dustman(string name, string address, string birthday)
            : base(name, address, birthday)
        {
            Console.WriteLine("dustman");
        }
        public override void Salary()                                        //侧写父类方法，"覆盖"
        {
            salary = 1000;
            // Only this override also prints the birthday.
            Console.WriteLine("{0}'s birthday is {1}.As a dustman, the salary is{2}",name, birthday, salary);
        }
    }
}
