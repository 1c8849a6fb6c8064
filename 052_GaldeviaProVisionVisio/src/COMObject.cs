using System;
using System.Reflection;

namespace Galdevia.ProVision.Visio
{
    /// <summary>
    /// Virtual COM Object
    /// </summary>
    public abstract class COMObject
    {
        private readonly object mInstance;

        internal object COMInstance {
            get { return this.mInstance; }
        }

        /// <summary>
        /// Initiates the Object by ProgID
        /// </summary>
        /// <param name="programID">ProgID string</param>
        protected COMObject(string programID)
        {
            // CreateObject starts the class registered for the ProgID; where there is no COM
            // (Mono), it finds a managed class with that [ProgId] in the program's folder.
            this.mInstance = Microsoft.VisualBasic.Interaction.CreateObject(programID);
        }

        /// <summary>
        /// Initiates COM object based on object
        /// </summary>
        /// <param name="instance">COM instance as object</param>
        protected COMObject(object instance)
        {
            // Every wrapper requires a live instance, so the late-bound calls below never
            // dereference null.
            if(instance != null)
                this.mInstance = instance;
            else
                throw new ArgumentNullException("Cannot encapsulate a null object.");
        }

        /// <summary>
        /// Invokes a method
        /// </summary>
        /// <param name="methodName">Name of the method</param>
        /// <param name="args">Arguments of the method</param>
        /// <returns>Returns object from method invoke</returns>
        protected object InvokeMethod(string methodName, params object[] args)
        {
            try {
                // The call is resolved by name at run time. A misspelled member name only fails
                // when the call is made, and then as a MissingMethodException or a COM exception.
                return mInstance.GetType().InvokeMember(methodName, BindingFlags.InvokeMethod, null, mInstance, args);
            }
            catch (TargetInvocationException ti) {
                throw ti.InnerException != null ? ti.InnerException : ti;
            }
        }

        /// <summary>
        /// Invokes ByRef a method
        /// </summary>
        /// <param name="methodName">Name of the method</param>
        /// <param name="args">Arguments of the method</param>
        /// <param name="modifiers">Modifiers</param>
        /// <returns>Object from method invoke</returns>
        protected object InvokeMethodByRef(string methodName, object[] args, ParameterModifier modifiers)
        {
            try
            {
                // The modifiers array marks which arguments are passed by reference. The callee
                // writes its results back into the same args array, which is how callers read
                // them.
                return mInstance.GetType().InvokeMember(methodName, BindingFlags.InvokeMethod, null, mInstance, args,
                    new[] { modifiers }, null, null);
            }
            catch (TargetInvocationException ti)
            {
                throw ti.InnerException != null ? ti.InnerException : ti;
            }
        }

        /// <summary>
        /// Gets a property
        /// </summary>
        /// <param name="propertyName">Property name</param>
        /// <param name="args">Arguments</param>
        /// <returns>Property value as object</returns>
        protected object GetProperty(string propertyName, params object[] args)
        {
            try
            {
                return mInstance.GetType().InvokeMember(propertyName, BindingFlags.GetProperty, null, mInstance, args);
            }
            catch (TargetInvocationException ti)
            {
                throw ti.InnerException != null ? ti.InnerException : ti;
            }
        }


        /// <summary>
        /// Sets a property
        /// </summary>
        /// <param name="propertyName">Property Name</param>
        /// <param name="valueAndParams">Value and optional parameters</param>
        protected void SetProperty(string propertyName, params object[] valueAndParams)
        {
            try
            {
                // The value must come first in valueAndParams. Any indexer arguments follow it, in
                // the order the COM property expects.
                mInstance.GetType().InvokeMember(propertyName, BindingFlags.SetProperty, null, mInstance, valueAndParams);
            }
            catch (TargetInvocationException ti)
            {
                throw ti.InnerException != null ? ti.InnerException : ti;
            }
        }
    }
}
