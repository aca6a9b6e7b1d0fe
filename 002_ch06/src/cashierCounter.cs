/*
 * Runs a cashier form. Each Add click parses a goods name, unit price and quantity into a Price
 * object, multiplies price by quantity into a line total, lists the line, and adds that total to a
 * running sum. The calculate click only copies that sum into the total box. The sum lives in a
 * static field, so every open cashierCounter shares it and nothing here clears it. Listed lines
 * stay until the form closes. cashierPrice mirrors Price's fields, but the form only builds Price.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace ch06
{
    public class cashierCounter : Form
    {
        private Label label1;
        private TextBox txtGoods;
        private Label label2;
        private TextBox txtPrice;
        private Label label3;
        private TextBox txtNum;
        private ListBox ltbDetail;
        private Button btnAdd;
        private Button btnJs;
        private Label label4;
        private TextBox txtSumPrice;
        private TextBox textBox1;
        private IContainer components = null;

        public cashierCounter()
        {
            InitializeComponent();
        }


        /// <summary>
        /// Running total of every line added; it is public and static, so it outlives any one form
        /// and is shared across instances.
        /// </summary>
        public static int allSumPrice = 0;
        private void mainItem_Load(object sender, EventArgs e)
        {

        }

        /// <summary>
        /// int.Parse throws on an empty or non-integer price or quantity, so nothing is listed or
        /// totalled for that click. Example: price 12 and quantity 3 give a line total of 36, and
        /// the running sum grows by 36.
        /// </summary>
        private void btnAdd_Click(object sender, EventArgs e)
        {
            Price price1 = new Price(txtGoods.Text, int.Parse(txtPrice.Text), int.Parse(txtNum.Text));
            // The Price constructor leaves Sumprice at zero, so it has to be set here before the
            // line is listed and summed.
            price1.Sumprice= price1.Num * price1.Price1;
            ltbDetail.Items.Add("商品:" + price1.Name + 
                "   单价:" + price1.Price1.ToString()+
                "  数量:" + price1.Num.ToString()+
                "  总价:" +price1. Sumprice.ToString());
            allSumPrice += price1.Sumprice;



        }

        /// <summary>
        /// Shows whatever has accumulated so far; clicking again without adding a line shows the
        /// same value.
        /// </summary>
        private void btnJs_Click(object sender, EventArgs e)
        {
            txtSumPrice.Text = allSumPrice.ToString();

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
            this.txtGoods = new TextBox();
            this.label2 = new Label();
            this.txtPrice = new TextBox();
            this.label3 = new Label();
            this.txtNum = new TextBox();
            this.ltbDetail = new ListBox();
            this.btnAdd = new Button();
            this.btnJs = new Button();
            this.label4 = new Label();
            this.txtSumPrice = new TextBox();
            this.textBox1 = new TextBox();
            this.SuspendLayout();
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.Location = new Point(38, 98);
            this.label1.Name = "label1";
            this.label1.Size = new Size(29, 12);
            this.label1.TabIndex = 0;
            this.label1.Text = "商品";
            // 
            // txtGoods
            // 
            this.txtGoods.Location = new Point(73, 95);
            this.txtGoods.Name = "txtGoods";
            this.txtGoods.Size = new Size(100, 21);
            this.txtGoods.TabIndex = 1;
            // 
            // label2
            // 
            this.label2.AutoSize = true;
            this.label2.Location = new Point(179, 95);
            this.label2.Name = "label2";
            this.label2.Size = new Size(29, 12);
            this.label2.TabIndex = 2;
            this.label2.Text = "单价";
            // 
            // txtPrice
            // 
            this.txtPrice.Location = new Point(214, 92);
            this.txtPrice.Name = "txtPrice";
            this.txtPrice.Size = new Size(100, 21);
            this.txtPrice.TabIndex = 3;
            // 
            // label3
            // 
            this.label3.AutoSize = true;
            this.label3.Location = new Point(320, 95);
            this.label3.Name = "label3";
            this.label3.Size = new Size(29, 12);
            this.label3.TabIndex = 4;
            this.label3.Text = "数量";
            // 
            // txtNum
            // 
            this.txtNum.Location = new Point(355, 92);
            this.txtNum.Name = "txtNum";
            this.txtNum.Size = new Size(100, 21);
            this.txtNum.TabIndex = 5;
            // 
            // ltbDetail
            // 
            this.ltbDetail.FormattingEnabled = true;
            this.ltbDetail.ItemHeight = 12;
            this.ltbDetail.Location = new Point(40, 123);
            this.ltbDetail.Name = "ltbDetail";
            this.ltbDetail.Size = new Size(439, 244);
            this.ltbDetail.TabIndex = 6;
            // 
            // btnAdd
            // 
            this.btnAdd.Location = new Point(464, 87);
            this.btnAdd.Name = "btnAdd";
            this.btnAdd.Size = new Size(55, 23);
            this.btnAdd.TabIndex = 7;
            this.btnAdd.Text = "添加";
            this.btnAdd.UseVisualStyleBackColor = true;
            this.btnAdd.Click += new EventHandler(this.btnAdd_Click);
            // 
            // btnJs
            // 
            this.btnJs.Location = new Point(74, 377);
            this.btnJs.Name = "btnJs";
            this.btnJs.Size = new Size(75, 23);
            this.btnJs.TabIndex = 8;
            this.btnJs.Text = "计算";
            this.btnJs.UseVisualStyleBackColor = true;
            this.btnJs.Click += new EventHandler(this.btnJs_Click);
            // 
            // label4
            // 
            this.label4.AutoSize = true;
            this.label4.Location = new Point(167, 382);
            this.label4.Name = "label4";
            this.label4.Size = new Size(29, 12);
            this.label4.TabIndex = 9;
            this.label4.Text = "总价";
            // 
            // txtSumPrice
            // 
            this.txtSumPrice.Location = new Point(217, 373);
            this.txtSumPrice.Name = "txtSumPrice";
            this.txtSumPrice.Size = new Size(189, 21);
            this.txtSumPrice.TabIndex = 10;
            // 
            // textBox1
            // 
            this.textBox1.BackColor = SystemColors.MenuHighlight;
            this.textBox1.BorderStyle = BorderStyle.None;
            this.textBox1.Font = new Font("宋体", 16F, FontStyle.Bold, GraphicsUnit.Point, ((byte)(134)));
            this.textBox1.ForeColor = Color.Beige;
            this.textBox1.Location = new Point(63, 24);
            this.textBox1.Multiline = true;
            this.textBox1.Name = "textBox1";
            this.textBox1.Size = new Size(402, 47);
            this.textBox1.TabIndex = 11;
            this.textBox1.Text = "第六单元面向对象的Windows程序设计(1)\r\n收银计算器\r\n";
            // 
            // cashierCounter
            // 
            this.AutoScaleDimensions = new SizeF(6F, 12F);
            this.AutoScaleMode = AutoScaleMode.Font;
            this.ClientSize = new Size(531, 412);
            this.Controls.Add(this.textBox1);
            this.Controls.Add(this.txtSumPrice);
            this.Controls.Add(this.label4);
            this.Controls.Add(this.btnJs);
            this.Controls.Add(this.btnAdd);
            this.Controls.Add(this.ltbDetail);
            this.Controls.Add(this.txtNum);
            this.Controls.Add(this.label3);
            this.Controls.Add(this.txtPrice);
            this.Controls.Add(this.label2);
            this.Controls.Add(this.txtGoods);
            this.Controls.Add(this.label1);
            this.Name = "cashierCounter";
            this.Text = "cashierCounter";
            this.Load += new EventHandler(this.mainItem_Load);
            this.ResumeLayout(false);
            this.PerformLayout();
        }
    }
    /// <summary>
    /// Same shape as Price, with a SumPrice property that callers must fill in themselves.
    /// </summary>
    public class cashierPrice
    {
  
        private string name;
        private int price;
        private int num;
        private int sumPrice;
        //构建相应的构造方法：
        public cashierPrice(string name, int price,int num)
        {
            this.Name = name;
            this.Price=price;
            this.Num = num;
        }

        //定义对应的属性：
        public string Name
        {
            get { return name; }
            set { name = value; }

        }
        public int Price
        {
            get { return price; }
            set { price = value; }

        }
        public int Num
        {
            get { return num; }
            set { num = value; }

        }

        public int SumPrice
        {
            get { return sumPrice; }
            set { sumPrice = value; }
        }
    }

    /// <summary>
    /// Holds the name, unit price and quantity from the form. The unit price is exposed as Price1
    /// because a C# member cannot share its enclosing class's name.
    /// </summary>
    public class Price
    {
        private string name;
        private int price;
        private int num;
        private int sumprice;
        public Price(string name, int price, int num)
        {
            this.Name = name;
            this.Price1 = price;
            this.Num = num;
        }
        //定义对应的属性：
        public string Name
        {
            get { return name; }
            set { name = value; }
        }
        public int Price1
        {
            get { return price; }
            set { price = value; }
        }
        public int Num
        {
            get { return num; }
            set { num = value; }
        }
        public int Sumprice
        {
            get { return sumprice; }
            set { sumprice = value; }
        }
    }

}
