/*
 * Takes an employee name and gross pay from a form, computes net pay through emPay's tiered
 * deductions, shows it, and inserts one row into the emPay table on SQL Server. The button click
 * carries the whole flow: it builds an emPay, stores showpay's result back in LastPay, writes it
 * to the result box, then opens a connection only for the insert, which closes when the using
 * blocks end.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using System.Data.SqlClient;

namespace ch06
{
    public class SalaryForm : Form
    {
        private Label label1;
        private Label label2;
        private TextBox txtName;
        private TextBox txtPay;
        private Label label3;
        private TextBox txtlastPay;
        private Button btnOk;
        private Label label4;
        private IContainer components = null;

        /// <summary>
        /// Shared connection string used by each save; with integrated security, the Windows
        /// account running the form is the one that logs in.
        /// </summary>
        public static string conn = "Data Source=sqlhost.example\\SQL2008;Initial Catalog=empay;Integrated Security=True";
        public SalaryForm()
        {
            InitializeComponent();
        }

        private void label4_Click(object sender, EventArgs e)
        {

        }

        /// <summary>
        /// Convert.ToInt32 throws on blank or non-numeric pay text before any row is written. Net
        /// pay is shown before the insert, so if the insert fails the computed value stays on
        /// screen but the message box is skipped.
        /// </summary>
        private void btnOk_Click(object sender, EventArgs e)
        {

            emPay epay = new emPay(txtName.Text, Convert.ToInt32(txtPay.Text));
            epay.LastPay = epay.showpay();
            txtlastPay.Text = epay.LastPay.ToString();

            using (SqlConnection connection = new SqlConnection(conn))
            {
                // With no column list, the three parameters must follow the table's own column
                // order.
                string sql = "insert into emPay values(@name,@pay,@lastPay)";
                using (SqlCommand command = new SqlCommand(sql, connection))
                {
                    command.Parameters.AddWithValue("@name", epay.Name);
                    command.Parameters.AddWithValue("@pay", epay.Pay);
                    command.Parameters.AddWithValue("@lastPay", epay.LastPay);
                    connection.Open();

                    command.ExecuteNonQuery();
                }
            }
            MessageBox.Show("已经将数据输入到数据库");
        }

        private void btnSave_Click(object sender, EventArgs e)
        {

        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            this.label1 = new Label();
            this.label2 = new Label();
            this.txtName = new TextBox();
            this.txtPay = new TextBox();
            this.label3 = new Label();
            this.txtlastPay = new TextBox();
            this.btnOk = new Button();
            this.label4 = new Label();
            this.SuspendLayout();
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.Location = new Point(13, 26);
            this.label1.Name = "label1";
            this.label1.Size = new Size(29, 12);
            this.label1.TabIndex = 0;
            this.label1.Text = "姓名";
            // 
            // label2
            // 
            this.label2.AutoSize = true;
            this.label2.Location = new Point(7, 72);
            this.label2.Name = "label2";
            this.label2.Size = new Size(53, 12);
            this.label2.TabIndex = 1;
            this.label2.Text = "应发工资";
            // 
            // txtName
            // 
            this.txtName.Location = new Point(60, 23);
            this.txtName.Name = "txtName";
            this.txtName.Size = new Size(100, 21);
            this.txtName.TabIndex = 2;
            // 
            // txtPay
            // 
            this.txtPay.Location = new Point(62, 69);
            this.txtPay.Name = "txtPay";
            this.txtPay.Size = new Size(100, 21);
            this.txtPay.TabIndex = 3;
            // 
            // label3
            // 
            this.label3.AutoSize = true;
            this.label3.Location = new Point(204, 49);
            this.label3.Name = "label3";
            this.label3.Size = new Size(53, 12);
            this.label3.TabIndex = 4;
            this.label3.Text = "实发工资";
            // 
            // txtlastPay
            // 
            this.txtlastPay.Location = new Point(263, 46);
            this.txtlastPay.Name = "txtlastPay";
            this.txtlastPay.Size = new Size(100, 21);
            this.txtlastPay.TabIndex = 5;
            // 
            // btnOk
            // 
            this.btnOk.Location = new Point(166, 23);
            this.btnOk.Name = "btnOk";
            this.btnOk.Size = new Size(23, 64);
            this.btnOk.TabIndex = 6;
            this.btnOk.Text = "计算并保存";
            this.btnOk.UseVisualStyleBackColor = true;
            this.btnOk.Click += new EventHandler(this.btnOk_Click);
            // 
            // label4
            // 
            this.label4.AutoSize = true;
            this.label4.FlatStyle = FlatStyle.Flat;
            this.label4.ImageAlign = ContentAlignment.BottomCenter;
            this.label4.Location = new Point(2, 109);
            this.label4.Name = "label4";
            this.label4.Size = new Size(497, 12);
            this.label4.TabIndex = 7;
            this.label4.Text = "工资大于3000并小于4000，扣税5%；工资大于4000并小于5000，扣税10%；大于5000扣税20%。";
            this.label4.Click += new EventHandler(this.label4_Click);
            // 
            // SalaryForm
            // 
            this.AutoScaleDimensions = new SizeF(6F, 12F);
            this.AutoScaleMode = AutoScaleMode.Font;
            this.ClientSize = new Size(498, 144);
            this.Controls.Add(this.label4);
            this.Controls.Add(this.btnOk);
            this.Controls.Add(this.txtlastPay);
            this.Controls.Add(this.label3);
            this.Controls.Add(this.txtPay);
            this.Controls.Add(this.txtName);
            this.Controls.Add(this.label2);
            this.Controls.Add(this.label1);
            this.Name = "SalaryForm";
            this.Text = "工资计算";
            this.ResumeLayout(false);
            this.PerformLayout();
        }
    }

    /// <summary>
    /// Holds one employee's name, gross pay and net pay; LastPay stays zero until a caller assigns
    /// showpay's result.
    /// </summary>
    public class emPay
    {
        private string name;
        private float pay;
        private float lastPay;
        public string Name
        {
            get { return name; }
            set { name = value; }
        }
        public float Pay
        {
            get { return pay; }
            set { pay = value; }
        }
        public float LastPay
        {
            get { return lastPay; }
            set { lastPay = value; }
        }
        public emPay(string name,float pay)
        {
            this.Name = name;
            this.Pay = pay;
        }

        /// <summary>
        /// Returns pay after one flat cut chosen by bracket: up to 3000 unchanged, above 3000
        /// through 4000 keeps 95%, above 4000 and below 5000 keeps 90%, 5000 and up keeps 80%. For
        /// 3500 this gives 3325, for 4000 it gives 3800, and for 5000 it gives 4000.
        /// </summary>
        public float showpay(){
           if(pay<=3000){
               return pay;
           }
           if (pay > 3000 && pay <= 4000) {
                return pay*95/100;
           }
           if (pay > 4000 && pay < 5000) { 
           return pay*90/100;
           }
           return pay * 80 / 100;
        }
    }
}
