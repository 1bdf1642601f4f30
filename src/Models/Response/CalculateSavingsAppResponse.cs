/*
 * Savings calculation reply: the IResponse SessionTag, account balance info, interest calculation
 * rows and several decimal balances. SinpeTotal is the only computed member; every other property
 * is a plain settable value.
 */
using drarolix.Models.Base;
using drarolix.Models.Interfases;
using System.Collections.Generic;

namespace drarolix.Models.Response
{
    public class CalculateSavingsAppResponse : IResponse
    {
        public BaseCallInfo SessionTag { get; set; }
        public SavingsAccountBalance SavingsAccountInfo { get; set; }
        public List<InterestCalculationItem> InterestCalculationList { get; set; }
        public decimal CapitalBalance { get; set; }
        public decimal InterestBalance { get; set; }
        public decimal CapitalHoldAmount { get; set; }
        private decimal _SinpeTotal;
        public decimal SinpeTotal
        {
            get
            {
                // The backing field is reset and recomputed on every read, so a value assigned
                // through the setter is replaced at the next read. With no account info or no
                // TELEDOLAR_SinpeCalculations the total reads 0. For example, fees of 100.00 and
                // 25.50 give 125.50.
                _SinpeTotal = 0;

                if (SavingsAccountInfo != null && SavingsAccountInfo.TELEDOLAR_SinpeCalculations != null)
                {
                    _SinpeTotal = SavingsAccountInfo.TELEDOLAR_SinpeCalculations.CompanySinpeFeeAmount + SavingsAccountInfo.TELEDOLAR_SinpeCalculations.TeledolarSinpeFeeAmount;
                }

                return _SinpeTotal;
            }
            set { _SinpeTotal = value; }
        }

        public decimal NewSavingsAccount_CapitalBalanceP { get; set; }
        public decimal NewSavingsAccount_InterestBalanceP { get; set; }
        public decimal FeeAmount { get; set; } //reintegracion de monto de comision para calculo de retiro de cuenta
    }
}
