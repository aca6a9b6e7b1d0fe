using System;
using System.Windows.Forms;

namespace ch06
{
    static class Program
    {
        [STAThread]
        static void Main(string[] args)
        {
            // EMPAY_CONN points SalaryForm at another server; without it the form keeps its own string.
            SalaryForm.conn = Environment.GetEnvironmentVariable("EMPAY_CONN") ?? SalaryForm.conn;
            Application.EnableVisualStyles();
            Application.SetCompatibleTextRenderingDefault(false);
            Application.Run(args.Length > 0 && args[0] == "salary" ? (Form)new SalaryForm() : new cashierCounter());
        }
    }
}
