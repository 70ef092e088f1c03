/*
 * Gathers the outcome of an input check: a ready flag plus a list of errors, each pairing a
 * binding name with a message that is fixed at construction.
 */
using System.Collections.Generic;

namespace RatStats.Module.Infastructure
{
    public class ReadyToProceedResult
    {
        /// <summary>
        /// Starts false and is not derived from Errors; the caller sets it.
        /// </summary>
        public bool IsReady = false;
        public List<ReadyToProceedError> Errors = new List<ReadyToProceedError>();
    }

    public class ReadyToProceedError
    {
        public ReadyToProceedError(string BindingName, string ErrorContent)
        {
            _BindingName = BindingName;
            _ErrorContent = ErrorContent;
        }

        private string _BindingName = "";
        public string BindingName
        {
            get
            {
                return _BindingName;
            }
        }

        private string _ErrorContent = "";
        public string ErrorContent
        {
            get
            {
                return _ErrorContent;
            }
        }

        public override string ToString()
        {
            // The prefix makes the error read as an instruction wherever the object is shown as
            // text.
            return "Fix the following error. " + _ErrorContent;
        }
    }
}
