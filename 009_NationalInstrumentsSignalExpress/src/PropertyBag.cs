using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing.Design;

namespace NationalInstruments.SignalExpress.Shared
{
	/// <summary> One property of a PropertyBag: its schema (type, category, editor, converter,
	/// column flags and weight) and its value, which starts as the default value.</summary>
	public class PropertySpec
	{
		private string m_Name;
		private string m_TypeName;
		private string m_Category;
		private string m_Description;
		private object m_DefaultValue;
		private string m_EditorTypeName;
		private string m_ConverterTypeName;
		private object m_Value;
		private Attribute[] m_Attributes;
		private int m_Weight;
		private bool m_DefaultVisible = true;
		private bool m_RequiredCol;
		private bool m_SortableCol;
		private bool m_FakeProperty;
		private string[] m_StringVals;
		private string m_OwningViewName;
		private bool m_MinMaxSet;
		private double m_MinValue;
		private double m_MaxValue;

		public PropertySpec(string name, string type)
			: this(name, type, null, null, null, null, (string)null)
		{
		}

		public PropertySpec(string name, Type type, string category, string description)
			: this(name, type.AssemblyQualifiedName, category, description, null, null, (string)null)
		{
		}

		public PropertySpec(string name, Type type, string category, string description, object defaultValue)
			: this(name, type.AssemblyQualifiedName, category, description, defaultValue, null, (string)null)
		{
		}

		public PropertySpec(string name, string type, string category, string description, object defaultValue)
			: this(name, type, category, description, defaultValue, null, (string)null)
		{
		}

		public PropertySpec(string name, Type type, string category, string description, object defaultValue, string editor, Type typeConverter)
			: this(name, type.AssemblyQualifiedName, category, description, defaultValue, editor, typeConverter.AssemblyQualifiedName)
		{
		}

		public PropertySpec(string name, Type type, string category, string description, object defaultValue, Type editor, string typeConverter)
			: this(name, type.AssemblyQualifiedName, category, description, defaultValue, editor.AssemblyQualifiedName, typeConverter)
		{
		}

		/// <summary> An empty editor or converter name means the type's own.</summary>
		public PropertySpec(string name, string type, string category, string description, object defaultValue, string editor, string typeConverter)
		{
			m_Name = name;
			m_TypeName = type;
			m_Category = category;
			m_Description = description;
			m_DefaultValue = defaultValue;
			m_Value = defaultValue;
			m_EditorTypeName = editor;
			m_ConverterTypeName = typeConverter;
		}

		/// <summary> A copy of the schema of spec, with its value only when copyValue is set.</summary>
		internal PropertySpec(PropertySpec spec, bool copyValue)
			: this(spec.m_Name, spec.m_TypeName, spec.m_Category, spec.m_Description, spec.m_DefaultValue, spec.m_EditorTypeName, spec.m_ConverterTypeName)
		{
			m_Value = copyValue ? spec.m_Value : null;
			m_Attributes = spec.m_Attributes;
			m_Weight = spec.m_Weight;
			m_DefaultVisible = spec.m_DefaultVisible;
			m_RequiredCol = spec.m_RequiredCol;
			m_SortableCol = spec.m_SortableCol;
			m_StringVals = spec.m_StringVals;
			m_OwningViewName = spec.m_OwningViewName;
			m_MinMaxSet = spec.m_MinMaxSet;
			m_MinValue = spec.m_MinValue;
			m_MaxValue = spec.m_MaxValue;
		}

		public string Name
		{
			get { return m_Name; }
		}

		public string Description
		{
			get { return m_Description; }
		}

		/// <summary> Extra attributes the property grid sees, such as ReadOnlyAttribute.Yes.</summary>
		public Attribute[] Attributes
		{
			get { return m_Attributes; }
			set { m_Attributes = value; }
		}

		/// <summary> Column order: lower weights come first, and the lowest is the bag's root property.</summary>
		public int Weight
		{
			get { return m_Weight; }
			set { m_Weight = value; }
		}

		public bool DefaultVisible
		{
			get { return m_DefaultVisible; }
			set { m_DefaultVisible = value; }
		}

		public bool RequiredCol
		{
			get { return m_RequiredCol; }
			set { m_RequiredCol = value; }
		}

		/// <summary> The table can group its rows by this column.</summary>
		public bool SortableCol
		{
			get { return m_SortableCol; }
			set { m_SortableCol = value; }
		}

		/// <summary> Set on a spec that a parent row holds only to have a cell in a column of its
		/// children; the property grid does not show it.</summary>
		public bool FakeProperty
		{
			get { return m_FakeProperty; }
			set { m_FakeProperty = value; }
		}

		/// <summary> Once SetMinMax was called, values are held to the range. Values are not
		/// converted to the spec's type.</summary>
		public object Value
		{
			get { return m_Value; }
			set
			{
				object val = value;
				if (m_MinMaxSet && val != null)
					Helpers.CoerceValueToRange(ref val, m_MinValue, m_MaxValue);
				m_Value = val;
			}
		}

		/// <summary> The choices that StringEnumConverter offers.</summary>
		public string[] StringVals
		{
			get { return m_StringVals; }
			set { m_StringVals = value; }
		}

		public string OwningViewName
		{
			get { return m_OwningViewName; }
			set { m_OwningViewName = value; }
		}

		public string SchemaString
		{
			get
			{
				return string.Format("Name={0} Type={1} Category={2} Weight={3} DefaultVisible={4} RequiredCol={5} SortableCol={6}",
					m_Name, m_TypeName, m_Category, m_Weight, m_DefaultVisible, m_RequiredCol, m_SortableCol);
			}
		}

		public void SetMinMax(double min, double max)
		{
			m_MinMaxSet = true;
			m_MinValue = min;
			m_MaxValue = max;
		}

		internal string TypeName
		{
			get { return m_TypeName; }
		}

		/// <summary> The attributes through which the property grid shows this spec.</summary>
		internal Attribute[] GetDescriptorAttributes()
		{
			List<Attribute> attributes = new List<Attribute>();
			if (m_Attributes != null)
				attributes.AddRange(m_Attributes);
			if (m_Category != null)
				attributes.Add(new CategoryAttribute(m_Category));
			if (m_Description != null)
				attributes.Add(new DescriptionAttribute(m_Description));
			if (!string.IsNullOrEmpty(m_EditorTypeName))
				attributes.Add(new EditorAttribute(m_EditorTypeName, typeof(UITypeEditor).AssemblyQualifiedName));
			if (!string.IsNullOrEmpty(m_ConverterTypeName))
				attributes.Add(new TypeConverterAttribute(m_ConverterTypeName));
			return attributes.ToArray();
		}
	}

	public class PropertySpecCollection : List<PropertySpec>
	{
		/// <summary> The first spec with this name, or null.</summary>
		public PropertySpec Find(string name)
		{
			foreach (PropertySpec spec in this)
			{
				if (spec.Name == name)
					return spec;
			}
			return null;
		}
	}

	/// <summary> A set of PropertySpecs with child bags (a device and its channels, an options
	/// page). A property grid shows the specs through the custom type descriptor; an edit made
	/// there opens a grid change session on the bag's observer and raises SetValue.</summary>
	public class PropertyBag : ICustomTypeDescriptor, IComparable
	{
		public enum PropertyBagCreateType
		{
			/// <summary> The schema is built from the leaves under the given bags.</summary>
			LeavesOfProvided
		}

		private string m_BagName = "";
		private DotNetObserver m_Observer;
		private PropertySpecCollection m_Properties = new PropertySpecCollection();
		private List<PropertyBag> m_Children = new List<PropertyBag>();
		private int m_IOwningPtr;
		private IntPtr m_IconHandle;

		/// <summary> Raised when a value is set through the property grid.</summary>
		public event PropertySpecEventHandler SetValue;

		public string BagName
		{
			get { return m_BagName; }
			set { m_BagName = value; }
		}

		public DotNetObserver Observer
		{
			get { return m_Observer; }
			set { m_Observer = value; }
		}

		public PropertySpecCollection Properties
		{
			get { return m_Properties; }
		}

		public List<PropertyBag> Children
		{
			get { return m_Children; }
		}

		/// <summary> The block (task) that owns this bag.</summary>
		public int IOwningPtr
		{
			get { return m_IOwningPtr; }
			set { m_IOwningPtr = value; }
		}

		public IntPtr IconHandle
		{
			get { return m_IconHandle; }
			set { m_IconHandle = value; }
		}

		/// <summary> The value of the spec with this name; setting it raises no event.</summary>
		public object this[string name]
		{
			get { return GetSpec(name).Value; }
			set { GetSpec(name).Value = value; }
		}

		private PropertySpec GetSpec(string name)
		{
			PropertySpec spec = m_Properties.Find(name);
			if (spec == null)
				throw new KeyNotFoundException("No property named " + name);
			return spec;
		}

		/// <summary> The spec with the lowest weight (the first one of those), or null for a bag
		/// without properties.</summary>
		public PropertySpec GetRootProperty()
		{
			PropertySpec root = null;
			foreach (PropertySpec spec in m_Properties)
			{
				if (root == null || spec.Weight < root.Weight)
					root = spec;
			}
			return root;
		}

		public void AddChild(PropertyBag child)
		{
			m_Children.Add(child);
		}

		public void AddChildren(List<PropertyBag> children)
		{
			m_Children.AddRange(children);
		}

		public void ClearChildren()
		{
			m_Children.Clear();
		}

		/// <summary> Every descendant, parents before their children.</summary>
		public List<PropertyBag> RecurseGetChildren(bool includeSelf)
		{
			List<PropertyBag> list = new List<PropertyBag>();
			if (includeSelf)
				list.Add(this);
			foreach (PropertyBag child in m_Children)
				list.AddRange(child.RecurseGetChildren(true));
			return list;
		}

		/// <summary> The bags without children in this bag's tree (the bag itself when it has none).</summary>
		public List<PropertyBag> RecurseGetLeaves()
		{
			List<PropertyBag> leaves = new List<PropertyBag>();
			foreach (PropertyBag bag in RecurseGetChildren(true))
			{
				if (bag.m_Children.Count == 0)
					leaves.Add(bag);
			}
			return leaves;
		}

		/// <summary> A new bag holding a copy of the first spec of each name found on the leaves
		/// under bags. The copies carry the values of the specs they came from only when
		/// copyValues is set; otherwise their values are null.</summary>
		public static PropertyBag CreateInternalPropertyBagSchema(List<PropertyBag> bags, PropertyBagCreateType createType, bool copyValues)
		{
			PropertyBag schema = new PropertyBag();
			foreach (PropertyBag bag in bags)
			{
				foreach (PropertyBag leaf in bag.RecurseGetLeaves())
				{
					foreach (PropertySpec spec in leaf.m_Properties)
					{
						if (schema.m_Properties.Find(spec.Name) == null)
							schema.m_Properties.Add(new PropertySpec(spec, copyValues));
					}
				}
			}
			return schema;
		}

		/// <summary> Merges merged into existing. Bags are matched by the value of their root
		/// property: a match takes the values of the merged bag's specs, gains the specs it lacks
		/// and has the children merged the same way; a bag without a match is appended.</summary>
		public static void MergeLists(List<PropertyBag> existing, List<PropertyBag> merged)
		{
			foreach (PropertyBag bag in merged)
			{
				PropertyBag match = null;
				object key = RootValue(bag);
				if (key != null)
					match = existing.Find(delegate(PropertyBag b) { return key.Equals(RootValue(b)); });
				if (match == null)
				{
					existing.Add(bag);
					continue;
				}
				foreach (PropertySpec spec in bag.m_Properties)
				{
					PropertySpec mine = match.m_Properties.Find(spec.Name);
					if (mine == null)
						match.m_Properties.Add(spec);
					else
						mine.Value = spec.Value;
				}
				MergeLists(match.m_Children, bag.m_Children);
			}
		}

		private static object RootValue(PropertyBag bag)
		{
			PropertySpec root = bag.GetRootProperty();
			return root == null ? null : root.Value;
		}

		/// <summary> Bags sort by the text of their root property's value.</summary>
		public int CompareTo(object obj)
		{
			PropertyBag other = obj as PropertyBag;
			if (other == null)
				return 1;
			return string.Compare(RootText(this), RootText(other), StringComparison.CurrentCulture);
		}

		private static string RootText(PropertyBag bag)
		{
			object value = RootValue(bag);
			return value == null ? "" : value.ToString();
		}

		#region ICustomTypeDescriptor

		AttributeCollection ICustomTypeDescriptor.GetAttributes()
		{
			return TypeDescriptor.GetAttributes(this, true);
		}

		string ICustomTypeDescriptor.GetClassName()
		{
			return TypeDescriptor.GetClassName(this, true);
		}

		string ICustomTypeDescriptor.GetComponentName()
		{
			return TypeDescriptor.GetComponentName(this, true);
		}

		TypeConverter ICustomTypeDescriptor.GetConverter()
		{
			return TypeDescriptor.GetConverter(this, true);
		}

		EventDescriptor ICustomTypeDescriptor.GetDefaultEvent()
		{
			return TypeDescriptor.GetDefaultEvent(this, true);
		}

		PropertyDescriptor ICustomTypeDescriptor.GetDefaultProperty()
		{
			return null;
		}

		object ICustomTypeDescriptor.GetEditor(Type editorBaseType)
		{
			return TypeDescriptor.GetEditor(this, editorBaseType, true);
		}

		EventDescriptorCollection ICustomTypeDescriptor.GetEvents()
		{
			return TypeDescriptor.GetEvents(this, true);
		}

		EventDescriptorCollection ICustomTypeDescriptor.GetEvents(Attribute[] attributes)
		{
			return TypeDescriptor.GetEvents(this, attributes, true);
		}

		PropertyDescriptorCollection ICustomTypeDescriptor.GetProperties()
		{
			return ((ICustomTypeDescriptor)this).GetProperties(new Attribute[0]);
		}

		PropertyDescriptorCollection ICustomTypeDescriptor.GetProperties(Attribute[] attributes)
		{
			List<PropertyDescriptor> list = new List<PropertyDescriptor>();
			foreach (PropertySpec spec in m_Properties)
			{
				PropertyDescriptor pd = new PropertySpecDescriptor(spec, this);
				if (!spec.FakeProperty && (attributes == null || pd.Attributes.Contains(attributes)))
					list.Add(pd);
			}
			return new PropertyDescriptorCollection(list.ToArray());
		}

		object ICustomTypeDescriptor.GetPropertyOwner(PropertyDescriptor pd)
		{
			return this;
		}

		#endregion

		/// <summary> Shows one spec of a bag to a property grid.</summary>
		public class PropertySpecDescriptor : PropertyDescriptor
		{
			private PropertySpec m_Spec;
			private PropertyBag m_Bag;

			public PropertySpecDescriptor(PropertySpec spec, PropertyBag bag)
				: base(spec.Name, spec.GetDescriptorAttributes())
			{
				m_Spec = spec;
				m_Bag = bag;
			}

			public PropertySpec GetPropertySpec()
			{
				return m_Spec;
			}

			public override Type ComponentType
			{
				get { return typeof(PropertyBag); }
			}

			public override bool IsReadOnly
			{
				get { return Attributes.Contains(ReadOnlyAttribute.Yes); }
			}

			public override Type PropertyType
			{
				get { return Type.GetType(m_Spec.TypeName); }
			}

			public override bool CanResetValue(object component)
			{
				return false;
			}

			public override object GetValue(object component)
			{
				return m_Spec.Value;
			}

			public override void ResetValue(object component)
			{
			}

			/// <summary> A change opens a change session on the bag's observer (the grid ends
			/// it), then the bag raises SetValue; setting the value it already has does nothing.</summary>
			public override void SetValue(object component, object value)
			{
				object oldValue = m_Spec.Value;
				m_Spec.Value = value;
				if (object.Equals(oldValue, m_Spec.Value))
					return;
				if (m_Bag.m_Observer != null)
					m_Bag.m_Observer.SendBeginChangesEventForPropertyGrid();
				PropertySpecEventHandler handler = m_Bag.SetValue;
				if (handler != null)
					handler(m_Bag, new PropertySpecEventArgs(m_Spec, m_Spec.Value));
				OnValueChanged(component, EventArgs.Empty);
			}

			public override bool ShouldSerializeValue(object component)
			{
				return false;
			}
		}
	}

	/// <summary> Offers the StringVals of a PropertySpec as the only values of a string property.</summary>
	public class StringEnumConverter : StringConverter
	{
		public override bool GetStandardValuesSupported(ITypeDescriptorContext context)
		{
			return true;
		}

		public override bool GetStandardValuesExclusive(ITypeDescriptorContext context)
		{
			return true;
		}

		public override StandardValuesCollection GetStandardValues(ITypeDescriptorContext context)
		{
			PropertyBag.PropertySpecDescriptor pd = context == null ? null : context.PropertyDescriptor as PropertyBag.PropertySpecDescriptor;
			PropertySpec spec = pd == null ? null : pd.GetPropertySpec();
			return new StandardValuesCollection(spec == null || spec.StringVals == null ? new string[0] : spec.StringVals);
		}
	}
}
