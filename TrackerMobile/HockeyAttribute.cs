/*
 * Attribute usable on assemblies, modules, constructors and methods. Init records the target as
 * its declaring type's full name plus the method name, and OnEntry and OnExit format that text
 * into messages.
 */
using System;
using System.Reflection;

namespace TrackerMobile
{
    [AttributeUsage(AttributeTargets.Assembly | AttributeTargets.Module | AttributeTargets.Constructor | AttributeTargets.Method)]
    public class HockeyAttribute : Attribute
    {
        private string _methodName;

        public HockeyAttribute()
        {
        }

        public void Init(object instance, MethodBase method, object[] args)
        {
            // For GetPassData on TrackerMobile.SetPassViewModel this gives
            // "TrackerMobile.SetPassViewModel.GetPassData".
            this._methodName = method.DeclaringType.FullName + "." + method.Name;
        }

        public void OnEntry()
        {
            var message = string.Format("OnEntry: {0}", this._methodName);
        }

        public void OnExit()
        {
            var message = string.Format("OnExit: {0}", this._methodName);
        }

        public void OnException(Exception exception)
        {
        }
    }
}
