using System;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.ComponentModel.Design;
using System.ComponentModel.Design.Serialization;
using System.Drawing.Design;
using System.Windows.Forms;
using System.Windows.Forms.Design;

namespace NationalInstruments.SignalExpress.Plugins.Designer
{
    /// <summary>
    /// Binds a front-panel control to one programmatic parameter of the task, named by its ID. Only
    /// the ID is stored (and written by the designer); the parameter is looked up in the task given
    /// to Init or InitWithoutBind, so a binding whose step has left the task has no Parameter and
    /// passes nothing on.
    /// </summary>
    [TypeConverter(typeof(mxwProgrammaticParameterBindingConverter))]
    public class mxwProgrammaticParameterBinding
    {
        private mxwTask m_Task;

        public mxwProgrammaticParameterBinding()
        {
        }

        public mxwProgrammaticParameterBinding(Guid parameterID)
        {
            ParameterID = parameterID;
        }

        public Guid ParameterID { get; set; }

        /// <summary>
        /// Null before Init or InitWithoutBind, and when the task holds no parameter with ParameterID.
        /// </summary>
        [Browsable(false)]
        public mxwProgrammaticParameter Parameter
        {
            get
            {
                mxwProgrammaticParameter parameter = null;
                if (m_Task != null)
                    m_Task.TryGetPP(ParameterID, out parameter);
                return parameter;
            }
        }

        public void SetBindingParameter(mxwProgrammaticParameter parameter)
        {
            ParameterID = parameter.ID;
        }

        /// <summary>
        /// Resolves the parameter in the task and marks it as bound to the control (its Bind event
        /// tells the task), so the parameter selector no longer offers it.
        /// </summary>
        public void Init(mxwTask task, ImxwDesignerControl control)
        {
            InitWithoutBind(task, control);
            if (Parameter != null)
                Parameter.BindToData(control, true, false);
        }

        /// <summary>
        /// Resolves the parameter in the task only, as the parameter editor does for a binding that
        /// the user has not yet accepted.
        /// </summary>
        public void InitWithoutBind(mxwTask task, ImxwDesignerControl control)
        {
            m_Task = task;
        }

        /// <summary>Sets the control's value on the parameter, which coerces it to its range and type.</summary>
        public void ValueChange(object value)
        {
            if (Parameter != null)
                Parameter.Value = value;
        }

        public void BeginValueChange()
        {
            if (Parameter != null)
                Parameter.DoBeginValueChange();
        }

        public void EndValueChange()
        {
            if (Parameter != null)
                Parameter.DoEndValueChange();
        }

        /// <summary>The parameter's name, or nothing while no parameter is found.</summary>
        public override string ToString()
        {
            return Parameter != null ? Parameter.Name : "";
        }
    }

    /// <summary>
    /// Writes a binding as one complete constructor call with its parameter's ID, which the
    /// designer's serializer (Mono's included) can both write and read back.
    /// </summary>
    public class mxwProgrammaticParameterBindingConverter : mxwDefaultExpandableTypeConverterT<mxwProgrammaticParameterBinding>
    {
        protected override InstanceDescriptor ConvertToInstanceDescriptor(object value)
        {
            return new InstanceDescriptor(typeof(mxwProgrammaticParameterBinding).GetConstructor(new Type[] { typeof(Guid) }),
                new object[] { ((mxwProgrammaticParameterBinding)value).ParameterID }, true);
        }
    }

    /// <summary>
    /// The bindings of one control; ItemRemoved tells when a binding leaves the collection, and the
    /// parameter it held is unbound.
    /// </summary>
    [Editor(typeof(mxwProgrammaticParameterBindingCollectionEditor), typeof(UITypeEditor))]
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

        /// <summary>
        /// The range that suits every bound parameter that has one: the largest minimum and the
        /// smallest maximum. False (and an unbounded range) when none has a range; bindings whose
        /// parameter is not found are left out.
        /// </summary>
        public bool GetMinMax(out double min, out double max)
        {
            bool found = false;
            min = double.NegativeInfinity;
            max = double.PositiveInfinity;
            foreach (mxwProgrammaticParameterBinding binding in this)
            {
                double parameterMin, parameterMax;
                mxwProgrammaticParameter parameter = binding.Parameter;
                if (parameter != null && parameter.GetMinMax(out parameterMin, out parameterMax))
                {
                    min = Math.Max(min, parameterMin);
                    max = Math.Min(max, parameterMax);
                    found = true;
                }
            }
            return found;
        }

        /// <summary>A minimum clamped into the bound range; unchanged when there is none.</summary>
        public double CoerceMin(double min)
        {
            double parameterMin, parameterMax;
            if (GetMinMax(out parameterMin, out parameterMax))
                min = Math.Min(Math.Max(min, parameterMin), parameterMax);
            return min;
        }

        /// <summary>A maximum clamped into the bound range; unchanged when there is none.</summary>
        public double CoerceMax(double max)
        {
            double parameterMin, parameterMax;
            if (GetMinMax(out parameterMin, out parameterMax))
                max = Math.Max(Math.Min(max, parameterMax), parameterMin);
            return max;
        }

        protected override void RemoveItem(int index)
        {
            mxwProgrammaticParameter parameter = this[index].Parameter;
            base.RemoveItem(index);
            if (parameter != null)
                parameter.Unbind();
            if (ItemRemoved != null)
                ItemRemoved(this, new ParamRemovedEventArgs());
        }

        /// <summary>
        /// Clear, which the collection editor's OK does before it adds the kept bindings back,
        /// removes each binding as Remove does.
        /// </summary>
        protected override void ClearItems()
        {
            while (Count > 0)
                RemoveItem(Count - 1);
        }
    }

    /// <summary>
    /// Edits the bindings of the control being designed: Add opens the parameter selector, which
    /// offers the task's parameters of the control's data type that are free, and the new binding
    /// takes the chosen one. Closing the selector without a choice cancels the Add.
    /// </summary>
    internal class mxwProgrammaticParameterBindingCollectionEditor : CollectionEditorBase
    {
        public mxwProgrammaticParameterBindingCollectionEditor(Type type)
            : base(type)
        {
        }

        /// <summary>
        /// The bindings kept are bound to the control, so the parameter selector no longer offers
        /// their parameters. The edit is announced as a change of the control's property, which
        /// Mono's collection form does not do, so the control takes its bound parameters' range.
        /// </summary>
        public override object EditValue(ITypeDescriptorContext context, IServiceProvider provider, object value)
        {
            object result = base.EditValue(context, provider, value);
            foreach (mxwProgrammaticParameterBinding binding in (mxwProgrammaticParameterBindingCollection)result)
                binding.Init((mxwTask)context.GetService(typeof(mxwTask)), (ImxwDesignerControl)context.Instance);
            IComponentChangeService changeService = (IComponentChangeService)context.GetService(typeof(IComponentChangeService));
            changeService.OnComponentChanged(context.Instance, context.PropertyDescriptor, null, null);
            return result;
        }

        protected override object CreateInstance(Type itemType)
        {
            ImxwDesignerControl control = (ImxwDesignerControl)Instance;
            mxwTask task = (mxwTask)GetService(typeof(mxwTask));
            using (TreeSelector treeSelector = new TreeSelector())
            {
                treeSelector.Init(task, control, Guid.Empty);
                IUIService uiService = (IUIService)GetService(typeof(IUIService));
                if (uiService.ShowDialog(treeSelector) != DialogResult.OK)
                    throw CheckoutException.Canceled;
                mxwProgrammaticParameterBinding binding = new mxwProgrammaticParameterBinding();
                binding.SetBindingParameter(treeSelector.Value);
                binding.InitWithoutBind(task, control);
                return binding;
            }
        }

        /// <summary>A binding is listed by the name of its parameter.</summary>
        protected override string GetDisplayText(object value)
        {
            return value.ToString();
        }
    }

    public class ParamRemovedEventArgs : EventArgs
    {
    }
}
