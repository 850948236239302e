using System;

namespace Infragistics.WebUI.CalcEngine
{

    /// <summary>
    /// An IUltraCalcReference event argument used when an event on the IUltraCalcReference fires.
    /// </summary>
    public class UltraCalcReferenceEventArgs : EventArgs
    {
        private IUltraCalcReference reference;
        private UCReferenceEventArgsActionCode action;
        /// <summary>
        /// The formula stays null unless the three-argument constructor is used.
        /// </summary>
        private IUltraCalcFormula formula;

        /// <summary>
        /// Constructs an event with the reference the event is associated with.
        /// </summary>
        /// <param name="reference"></param>
        public UltraCalcReferenceEventArgs(IUltraCalcReference reference)
        {
            this.reference = reference;
            // Without an action code the event reports NA.
            this.action = UCReferenceEventArgsActionCode.NA;
        }

        /// <summary>
        /// Constructs an event with the reference the event is associated with and an action code.
        /// </summary>
        /// <param name="reference"></param>
        /// <param name="actionCode"></param>
        public UltraCalcReferenceEventArgs(IUltraCalcReference reference,UCReferenceEventArgsActionCode actionCode)
        {
            this.reference = reference;
            this.action = actionCode;
        }

        /// <summary>
        /// Constructs an event with the reference the event is associated with, a formula and an action code.
        /// </summary>
        /// <param name="reference"></param>
        /// <param name="formula"></param>
        /// <param name="actionCode"></param>
        public UltraCalcReferenceEventArgs(IUltraCalcReference reference,IUltraCalcFormula formula,UCReferenceEventArgsActionCode actionCode)
        {
            this.reference = reference;
            this.action = actionCode;
            this.formula = formula; 
        }
        /// <summary>
        /// 
        /// </summary>
        public IUltraCalcReference Reference
        {
            get
            {
                return this.reference;
            }
        }

        /// <summary>
        /// The reason for the event firing (if any).
        /// </summary>
        public UCReferenceEventArgsActionCode Action
        {
            get
            {
                return this.action;
            }
        }

        /// <summary>
        /// The formula for the event (if any).
        /// </summary>
        public IUltraCalcFormula Formula
        {
            get
            {
                return this.formula;
            }
        }
    }
}
