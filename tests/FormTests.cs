/*
 * Tests drive the forms the way a user would: they set text in the forms' private text boxes
 * through reflection, then click buttons with PerformClick. The cashier tests count on the static
 * running total that all cashierCounter forms share. The salary tests share one SqlServer process
 * per class through the StandIn fixture, and each test first points the static SalaryForm.conn at
 * its own address. Saved rows are then read back from that process's database with the sqlite3
 * tool.
 */
using System;
using System.Data.SqlClient;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Text;
using System.Windows.Forms;
using ch06;
using Xunit;

static class Controls
{
    /// <summary>
    /// Reads a non-public instance field by name; a misspelled name leaves GetField null and fails
    /// at GetValue, and a wrong T fails the cast.
    /// </summary>
    public static T Get<T>(Form form, string name)
    {
        return (T)form.GetType().GetField(name, BindingFlags.NonPublic | BindingFlags.Instance).GetValue(form);
    }
}

public class CashierCounterTests
{
    static void Add(cashierCounter form, string goods, string price, string num)
    {
        Controls.Get<TextBox>(form, "txtGoods").Text = goods;
        Controls.Get<TextBox>(form, "txtPrice").Text = price;
        Controls.Get<TextBox>(form, "txtNum").Text = num;
        Controls.Get<Button>(form, "btnAdd").PerformClick();
    }

    [Fact]
    public void AddedLinesAreListedAndCalculateShowsTheirSum()
    {
        using (var form = new cashierCounter())
        {
            form.Show();
            // allSumPrice is static, so other tests may have raised it already; the check adds
            // 12*3 + 5*4 = 56 to the value read here.
            int before = cashierCounter.allSumPrice;
            Add(form, "苹果", "12", "3");
            Add(form, "梨", "5", "4");
            Controls.Get<Button>(form, "btnJs").PerformClick();
            Assert.Equal(new[] { "商品:苹果   单价:12  数量:3  总价:36", "商品:梨   单价:5  数量:4  总价:20" },
                Controls.Get<ListBox>(form, "ltbDetail").Items.Cast<string>());
            Assert.Equal((before + 56).ToString(), Controls.Get<TextBox>(form, "txtSumPrice").Text);
        }
    }

    [Fact]
    public void EmptyUnitPriceThrowsBeforeTheListOrTheSumChanges()
    {
        using (var form = new cashierCounter())
        {
            form.Show();
            int before = cashierCounter.allSumPrice;
            // The empty price fails parsing inside the click, so the exception escapes
            // PerformClick and neither the list nor the total moves.
            Assert.Throws<FormatException>(() => Add(form, "苹果", "", "3"));
            Assert.Empty(Controls.Get<ListBox>(form, "ltbDetail").Items);
            Assert.Equal(before, cashierCounter.allSumPrice);
        }
    }
}

// Starts the built stand-in SQL Server on a free port with a new database, and stops it after.
public class StandIn : IDisposable
{
    public readonly string Database = Path.Combine(Path.GetTempPath(), Guid.NewGuid() + ".db");
    public readonly int Port;
    readonly Process server;

    public StandIn()
    {
        // Four levels up from bin/Debug/<framework>/ in the test project reaches the folder
        // holding stubs and 002_ch06.
        string root = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "../../../../");
        server = Process.Start(new ProcessStartInfo("dotnet",
            $"\"{root}stubs/SqlServer/bin/Debug/net10.0/SqlServer.dll\" 0 \"{Database}\" \"{root}002_ch06/empay.sql\"")
        { UseShellExecute = false, RedirectStandardOutput = true });
        // Port 0 lets the server pick a free port, and its first output line ends with that
        // number; ReadLine waits until the line is printed.
        Port = int.Parse(server.StandardOutput.ReadLine().Split(' ').Last());
    }

    public void Dispose()
    {
        // The process is killed before the file is deleted, so it no longer holds the database
        // open.
        server.Kill();
        File.Delete(Database);
    }
}

public class SalaryFormTests : IClassFixture<StandIn>
{
    readonly StandIn standIn;

    public SalaryFormTests(StandIn standIn)
    {
        this.standIn = standIn;
    }

    static SalaryForm Type(string name, string pay)
    {
        var form = new SalaryForm();
        form.Show();
        Controls.Get<TextBox>(form, "txtName").Text = name;
        Controls.Get<TextBox>(form, "txtPay").Text = pay;
        return form;
    }

    [Fact]
    public void CalculateAndSaveShowsNetPaySavesTheRowAndSaysSo()
    {
        // A pool of one: the second save only gets a connection if the first one gave it back.
        SalaryForm.conn = $"Data Source=127.0.0.1,{standIn.Port};Initial Catalog=empay;User ID=sa;Password=stand-in;Max Pool Size=1;Connect Timeout=3";
        int boxes = 0;
        using (var form = Type("张三", "3500"))
        using (var timer = new Timer { Interval = 100 })
        {
            // The message box is modal: close it from the loop it runs.
            timer.Tick += (sender, e) =>
            {
                // Every open form other than the salary form is taken as a message box, so two
                // boxes mean one for each save.
                foreach (var box in Application.OpenForms.Cast<Form>().Where(f => f != form).ToList())
                {
                    boxes++;
                    box.Close();
                }
            };
            timer.Start();
            Controls.Get<Button>(form, "btnOk").PerformClick();
            // 3500 becomes 3325, so 5% is taken; for the second save, 6000 becomes 4800, so 20% is
            // taken.
            Assert.Equal("3325", Controls.Get<TextBox>(form, "txtlastPay").Text);
            Controls.Get<TextBox>(form, "txtName").Text = "赵六";
            Controls.Get<TextBox>(form, "txtPay").Text = "6000";
            Controls.Get<Button>(form, "btnOk").PerformClick();
            Assert.Equal("4800", Controls.Get<TextBox>(form, "txtlastPay").Text);
        }
        Assert.Equal(2, boxes);
        var sqlite = Process.Start(new ProcessStartInfo("sqlite3", $"\"{standIn.Database}\" \"select * from emPay\"")
        { UseShellExecute = false, RedirectStandardOutput = true, StandardOutputEncoding = Encoding.UTF8 });
        // sqlite3 separates columns with | and prints real values with a trailing .0.
        Assert.Equal("张三|3500.0|3325.0\n赵六|6000.0|4800.0", sqlite.StandardOutput.ReadToEnd().Trim());
    }

    [Fact]
    public void WithNoServerTheNetPayStillShowsAndTheClickFails()
    {
        // Nothing listens on port 1, so opening fails within two seconds.
        SalaryForm.conn = "Data Source=127.0.0.1,1;Initial Catalog=empay;User ID=sa;Password=stand-in;Connect Timeout=2";
        using (var form = Type("李四", "4500"))
        {
            Assert.Throws<SqlException>(() => Controls.Get<Button>(form, "btnOk").PerformClick());
            // The net pay is shown even though the click threw, so it is written before the save
            // is tried.
            Assert.Equal("4050", Controls.Get<TextBox>(form, "txtlastPay").Text);
        }
    }
}

public class EmPayTests
{
    [Theory]
    [InlineData(3000, 3000)]
    [InlineData(3500, 3325)]
    [InlineData(4000, 3800)]
    [InlineData(4500, 4050)]
    [InlineData(5000, 4000)]
    [InlineData(6000, 4800)]
    public void ShowpayTakesTheRateOfItsBracketFromTheWholePay(float pay, float net)
    {
        // The cases show the rate working on the whole pay: 4500 loses 10% and ends at 4050, but
        // 5000 loses 20% and ends lower, at 4000.
        Assert.Equal(net, new emPay("王五", pay).showpay());
    }
}
