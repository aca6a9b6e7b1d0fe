-- Table emPay of database empay: SalaryForm inserts name, pay and lastPay in this order.
create table emPay (name nvarchar(50), pay real, lastPay real);
