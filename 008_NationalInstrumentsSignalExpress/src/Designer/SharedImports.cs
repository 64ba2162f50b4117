/*
 * Declares interfaces only: a designer control set up with a task and a manager, a manager
 * reporting design mode, an action context source, paired begin and end update calls, and property
 * filtering with an optional help path.
 */
namespace NationalInstruments.SignalExpress.Plugins.Designer
{
    public interface ImxwDesignerControl
    {
        void Init(mxwTask task, ImxwDesignerManager mgr);
        void mxwFinalize();
        System.Guid DataType { get; }
        /// <summary>
        /// Matches the ComponentChangedEventHandler signature, so an implementation can be
        /// subscribed directly to that event.
        /// </summary>
        void ComponentChanged(object sender, System.ComponentModel.Design.ComponentChangedEventArgs args);
        mxwProgrammaticParameterBindingCollection BoundParameters { get; }
    }

    public interface ImxwDesignerManager
    {
        bool IsInDesignMode();
    }

    internal interface IDesignerActionContextService
    {
        object Context { get; }
    }

    [System.ComponentModel.EditorBrowsable(System.ComponentModel.EditorBrowsableState.Never)]
    public interface ISupportUpdate
    {
        void BeginUpdate();
        void EndUpdate();
    }
}

namespace NationalInstruments.SignalExpress.Plugins
{
    internal interface IFilterProperties
    {
        void FilterProperties(System.ComponentModel.PropertyDescriptorCollection props);
        bool GetHelpPath(out string path);
    }
}
