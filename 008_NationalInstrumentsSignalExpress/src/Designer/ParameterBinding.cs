using System;
using System.Collections.ObjectModel;

namespace NationalInstruments.SignalExpress.Plugins.Designer
{
    /// <summary>
    /// Binds a front-panel control to one programmatic parameter of the task, named by its ID.
    /// </summary>
    public class mxwProgrammaticParameterBinding
    {
        public Guid ParameterID { get; set; }

        public mxwProgrammaticParameter Parameter
        {
            get { throw new NotImplementedException(); }
        }

        public void SetBindingParameter(mxwProgrammaticParameter parameter)
        {
            throw new NotImplementedException();
        }

        public void Init(mxwTask task, ImxwDesignerControl control)
        {
            throw new NotImplementedException();
        }

        public void InitWithoutBind(mxwTask task, ImxwDesignerControl control)
        {
            throw new NotImplementedException();
        }

        public void ValueChange(object value)
        {
            throw new NotImplementedException();
        }

        public void BeginValueChange()
        {
            throw new NotImplementedException();
        }

        public void EndValueChange()
        {
            throw new NotImplementedException();
        }
    }

    /// <summary>
    /// The bindings of one control; ItemRemoved tells when a binding leaves the collection.
    /// </summary>
    public class mxwProgrammaticParameterBindingCollection : Collection<mxwProgrammaticParameterBinding>
    {
        public event EventHandler<ParamRemovedEventArgs> ItemRemoved;

        /// <summary>True when one of the bindings is bound to the parameter.</summary>
        public bool Contains(mxwProgrammaticParameter parameter)
        {
            foreach (mxwProgrammaticParameterBinding binding in this)
                if (binding.ParameterID == parameter.ID)
                    return true;
            return false;
        }

        public bool GetMinMax(out double min, out double max)
        {
            throw new NotImplementedException();
        }

        public double CoerceMin(double min)
        {
            throw new NotImplementedException();
        }

        public double CoerceMax(double max)
        {
            throw new NotImplementedException();
        }

        protected override void RemoveItem(int index)
        {
            base.RemoveItem(index);
            if (ItemRemoved != null)
                ItemRemoved(this, new ParamRemovedEventArgs());
        }
    }

    public class ParamRemovedEventArgs : EventArgs
    {
    }
}
