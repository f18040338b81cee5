/*
 * Describes one configured error with five string properties over private fields: a name or code,
 * a full and a short description, a probable cause and a recommended action. Each property only
 * stores and returns its field, so every value stays null until it is set.
 */
namespace com.syvoto.DTOs.Configuration
{
    public class ErrorInformation
    {
        private string _ErrorNameOrCode;
        private string _ErrorDescription;
        private string _ShortDescription;
        private string _ProbableCause;
        private string _RecommendedAction;

        public string ErrorNameOrCode
        {
            get { return _ErrorNameOrCode; }
            set { _ErrorNameOrCode = value; }
        }

        public string ErrorDescription
        {
            get { return _ErrorDescription; }
            set { _ErrorDescription = value; }
        }

        public string ShortDescription
        {
            get { return _ShortDescription; }
            set { _ShortDescription = value; }
        }

        public string ProbableCause
        {
            get { return _ProbableCause; }
            set { _ProbableCause = value; }
        }

        public string RecommendedAction
        {
            get { return _RecommendedAction; }
            set { _RecommendedAction = value; }
        }

    }
}
