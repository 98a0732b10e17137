using System;

namespace Intel.SSR.Hardware.Fru
{
    /// <summary>Acting as a Simple Factory</summary>
    public class Factory<T>
    {
        /// <summary>
        /// Private so the type is used only through the static Create method.
        /// </summary>
        private Factory(){}

        /// <summary>
        /// Generic version of Factory method, a Factory with constructor parameters.
        /// </summary>
        /// <typeparam name="Tderived">The derived type to create an instance off.</typeparam>
        /// <param name="args"> parameters to pass for the constructor call</param>
        /// <returns> new instance of Tderived cast to its base type or as specified in the Factory call.</returns>
        public static T Create<Tderived>(params object[] args) 
            where Tderived : T
        {
            // The constructor is chosen at run time from the types of args; if no constructor
            // matches, Activator throws instead of returning null.
            return (T)Activator.CreateInstance(typeof(Tderived), args);
        }
    }
}
