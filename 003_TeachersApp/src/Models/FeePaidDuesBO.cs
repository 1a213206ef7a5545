/*
 * Models a student's fee history as paid receipts and outstanding dues. FeePaidDuesBO and
 * FeePaidDuesBO_New pair the same receipt list with two kinds of due rows, and the newer row adds
 * PayId and Remarks. Due rows raise PropertyChanged when IsSelect or _Paid is set, so a bound list
 * can follow which dues are ticked and what amount is entered against each. Amounts, dates and
 * cheque details are all kept as strings, so any arithmetic on them needs a parse step first.
 */
using System.Collections.Generic;
using System.ComponentModel;
namespace TeachersApp.Models
{
   public class FeePaidDuesBO
    {
        public List<FeePaidBO> PaidList { get; set; }
        public List<FeeDuesBO> DuesList { get; set; }
    }
    public class FeePaidDuesBO_New
    {
        public List<FeePaidBO> PaidList { get; set; }
        public List<FeeDuesBO_New> DuesList { get; set; }
    }

    public class FeePaidBO
    {
        public string ReceiptNo { get; set; }
        public string ReceiptDate { get; set; }
        public string Amount { get; set; }
        public string ModeofPayment { get; set; }
        public string ChequeNo { get; set; }
        public string ChequeDate { get; set; }
        public string BankName { get; set; }

        public string ReceivedFrom { get; set; }


        /// <summary>
        /// Reuses FeeDuesBO rows to list the particulars a receipt covered, so each receipt carries
        /// its own breakdown.
        /// </summary>
        public List<FeeDuesBO> PaidParticulars { get; set; }
    }

    public class FeeDuesBO_New : INotifyPropertyChanged
    {

        public string FeeParticular { get; set; }
        public string DueDate { get; set; }
        public string Fee { get; set; }
        public string Concession { get; set; }
        public string Fine { get; set; }
        public string PayableFee { get; set; }
        public string Paid { get; set; }
        public string Balance { get; set; }

        public int PayId { get; set; }
        public string Remarks { get; set; }
        /// <summary>
        /// Defaults to false, so a new due row starts unticked.
        /// </summary>
        private bool isSelect = false;
        public bool IsSelect
        {
            set
            {

                isSelect = value;
                // Raises on every set, even when the value does not change. With no caller-name
                // attribute on the parameter, the event carries a null property name, which
                // bindings read as all properties changed.
                OnPropertyChanged();
            }
            get
            {
                return isSelect;
            }
        }
        /// <summary>
        /// Starts as an empty string rather than null, so a bound entry shows nothing and string
        /// calls on a fresh row do not meet null.
        /// </summary>
        private string _paid = "";
        public string _Paid
        {
            set
            {

                _paid = value;
                OnPropertyChanged();
            }
            get
            {
                return _paid;
            }
        }

        public event PropertyChangedEventHandler PropertyChanged;

        private void OnPropertyChanged(string propertyName = null)
        {
            PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(propertyName));
        }

    }

    public class FeeDuesBO : INotifyPropertyChanged
    {

        public string FeeParticular { get; set; }
        public string DueDate { get; set; }
        public string Fee { get; set; }
        public string Concession { get; set; }
        public string Fine { get; set; }
        public string PayableFee { get; set; }
        public string Paid { get; set; }
        public string Balance { get; set; }
        private bool isSelect = false;
        public bool IsSelect
        {
            set
            {

                isSelect = value;
                OnPropertyChanged();
            }
            get
            {
                return isSelect;
            }
        }
        private string _paid = "";
        public string _Paid
        {
            set
            {

                _paid = value;
                OnPropertyChanged();
            }
            get
            {
                return _paid;
            }
        }

        public event PropertyChangedEventHandler PropertyChanged;

        private void OnPropertyChanged(string propertyName = null)
        {
            PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(propertyName));
        }

    }

}
