using System;

namespace com.syvoto.views.Administration
{
    /// <summary>
    /// Exceptions the administration pages throw for a state their forms cannot show.
    /// </summary>
    public static class UIExceptions
    {
        /// <summary>
        /// A page was asked for, or set to, a form mode it has no panel for.
        /// </summary>
        public static Exception InvalidFormModeException
        {
            get { return new InvalidOperationException("The form is in no mode it can show."); }
        }
    }
}
