using System;

namespace com.syvoto.web.wrokflows
{

    /// <summary>
    /// Defining a Delegate for generic invocation on any object with any number of parameters
    /// </summary>
    /// <param name="target">The object on which the invocation takes place</param>
    /// <param name="arguments">Paramters, they can be of any type</param>
    /// <returns>Any returning object, could be null also</returns>
    public delegate object GenericInvoker(object target, params object[] arguments);

}
