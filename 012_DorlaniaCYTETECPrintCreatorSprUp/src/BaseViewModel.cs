/*
 * Base for view models that raise property-change notifications and report validation errors to
 * data binding: the indexer asks the shared ValidationHandler whether a rule is broken for the
 * named property and returns the handler's message, or null when none is.
 */
using System.ComponentModel;

namespace Dorlania.CYTETEC.PrintCreator.SprUploader
{
    abstract class BaseViewModel : INotifyPropertyChanged, IDataErrorInfo
    {
        public ValidationHandler validationHandler = new ValidationHandler();

        public event PropertyChangedEventHandler PropertyChanged;

        protected void OnPropertyChanged(string propertyName)
        {
            // Copying the delegate to a local first means a handler removed between the null check
            // and the call cannot cause a null invocation.
            PropertyChangedEventHandler handler = this.PropertyChanged;
            if (handler != null)
                handler(this, new PropertyChangedEventArgs(propertyName));
        }

        public string Error
        {
            get
            {
                // Null means no object-level error, so only the per-property messages from the
                // indexer are shown.
                return null;
            }
        }

        public string this[string columnName]
        {
            get
            {
                if (validationHandler.BrokenRuleExists(columnName))
                    return validationHandler[columnName];

                return null;
            }
        }
    }
}
