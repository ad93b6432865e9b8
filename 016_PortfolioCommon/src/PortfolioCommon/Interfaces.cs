/*
 * Declares a bool predicate over the environment and an interface that takes a window handle.
 */
using System;
using PMAdapterInterface.portfolio;
using PMAdapterInterface.environment;
using PMAdapterInterface.commands;
namespace PortfolioCommon
{
    #region CommandPredicates
    public delegate bool TExternalCommandEnabler(IEnvironment env);
    #endregion
    public interface IModalDlgActivator
    {
        void Activate(IntPtr _hwnd);
    }

}
