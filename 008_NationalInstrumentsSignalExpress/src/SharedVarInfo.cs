/*
 * Models one node of a network-variable browser tree, wrapping a BrowserItem (or a bare path) and
 * keeping its Acquire flag and UpdateRate in step with its parent and children. Children are
 * looked up through the shared SharedVarManager, either synchronously in GetChildren or through
 * the manager's browser in GetChildrenAsync, and each is linked back through Parent. A change made
 * on a node pushes down to its children first, and each changed node then calls its parent's
 * ValidateChildren, which climbs to the root recomputing aggregate state. Validate connects to the
 * variable to learn its data type before a variable may start acquiring.
 */
using NationalInstruments.NetworkVariable;
using NationalInstruments.SignalExpress.Shared;
using NationalInstruments.UI;
using System;
using System.Collections.Generic;
using System.ComponentModel;

namespace NationalInstruments.SignalExpress.Plugins {
  [TypeDescriptionProvider(typeof (LocalizedTypeDescriptionProviderT<SharedVarInfo>))]
  public class SharedVarInfo : IFilterProperties
  {
    private const BrowserItemType MachineItemType = (BrowserItemType) 1;
    private const BrowserItemType VariableItemType = (BrowserItemType) 7;
    private const BrowserItemType ImplicitVariableItemType = (BrowserItemType) 8;
    private const BrowserItemType SubVariableItemType = (BrowserItemType) 17;

    private string m_Name;
    private bool m_Acquire;
    private string m_Path;
    private BrowserItem m_BrowserItem;
    private int m_ImageIndex;
    private Guid m_DataType;
    private bool m_ChildItemsEnumerated;
    private long m_OwningBlock;
    private SharedVarManager m_Manager;
    private SharedVarInfo m_Parent;
    private double m_UpdateRate = 0.1;
    private List<SharedVarInfo> m_Children = new List<SharedVarInfo>();
    /// <summary>
    /// Stays Unknown until Validate runs, then holds that call's outcome.
    /// </summary>
    private SharedVarInfo.ConnectionResult m_LastConnectionResult = SharedVarInfo.ConnectionResult.Unknown;
    private bool m_UpdateRateInvalid = false;

    [Browsable(false)]
    public SharedVarInfo Parent
    {
      get
      {
        return this.m_Parent;
      }
      internal set
      {
        this.m_Parent = value;
      }
    }

    [Browsable(false)]
    public bool UpdateRateInvalid
    {
      get
      {
        return this.m_UpdateRateInvalid;
      }
      private set
      {
        if (this.m_UpdateRateInvalid == value)
          return;
        this.m_UpdateRateInvalid = value;
        // Only a real change raises the event, so repeated recomputation by ValidateChildren does
        // not flood listeners.
        Helpers.SendEvent(this.UpdateRateChanged, this, EventArgs.Empty);
      }
    }

    [Browsable(false)]
    public SharedVarInfo.ConnectionResult LastConnectionResult
    {
      get
      {
        return this.m_LastConnectionResult;
      }
      private set
      {
        this.m_LastConnectionResult = value;
      }
    }

    [Browsable(false)]
    public SharedVarManager Manager
    {
      get
      {
        return this.m_Manager;
      }
    }

    [Browsable(false)]
    public long OwningBlock
    {
      get
      {
        return this.m_OwningBlock;
      }
      set
      {
        this.m_OwningBlock = value;
      }
    }

    [Browsable(false)]
    public Guid DataType
    {
      get
      {
        return this.m_DataType;
      }
    }

    [Category("Location")]
    [ReadOnly(true)]
    public string Name
    {
      get
      {
        return this.m_Name;
      }
      set
      {
        this.m_Name = value;
      }
    }

    [Category("Location")]
    public string Path
    {
      get
      {
        if (this.m_BrowserItem != null)
          return this.BrowserItem.Path;
        return this.m_Path;
      }
    }

    [Category("Monitoring")]
    public bool Acquire
    {
      get
      {
        return this.m_Acquire;
      }
      set
      {
        if (this.m_Acquire == value)
          return;
        // The observer is told before the change so that the grid edit and its cascade over
        // children and parents form one batch.
        this.Manager.Observer.SendBeginChangesEventForPropertyGrid();
        this.SetAcquire(value);
      }
    }

    public bool SetAcquire(bool value)
    {
      return this.SetAcquire(value, false);
    }

    /// <summary>
    /// Returns the flag as it ends up, which can differ from value. A variable node must pass
    /// Validate before turning on. A container forwards value to every child and changes itself
    /// only if some child's result differs from its own current flag, or if force is set. For
    /// example, an off folder whose two children both fail validation gets false back from each, so
    /// it stays off unless forced.
    /// </summary>
    public bool SetAcquire(bool value, bool force)
    {
      if (this.m_Acquire == value)
        return this.m_Acquire;
      if (value && this.IsSharedVariable() && this.Validate() != SharedVarInfo.ConnectionResult.Success)
        return this.m_Acquire;
      bool childDiffers = false;
      if (!this.IsSharedVariable())
      {
        foreach (SharedVarInfo child in this.GetChildren())
          childDiffers |= child.SetAcquire(value) != this.m_Acquire;
      }
      if (this.IsSharedVariable() || childDiffers || force)
        this.DoSetAcquire(value, true);
      return this.m_Acquire;
    }

    /// <summary>
    /// With validate false, only this node changes; parent callers pass false to avoid starting a
    /// second upward pass while one is already running.
    /// </summary>
    private void DoSetAcquire(bool value, bool validate)
    {
      if (this.m_Acquire == value)
        return;
      this.m_Acquire = value;
      Helpers.SendEvent(this.AcquireChanged, this, EventArgs.Empty);
      if (this.Parent == null || !validate)
        return;
      this.Parent.ValidateChildren();
    }

    /// <summary>
    /// Recomputes a container from its children and then repeats at each ancestor up to the root. A
    /// container with no children is switched off.
    /// </summary>
    private void ValidateChildren()
    {
      if (!this.IsSharedVariable())
      {
        List<SharedVarInfo> children = this.GetChildren();
        if (children.Count == 0)
        {
          this.DoSetAcquire(false, false);
        }
        else
        {
          bool allAcquire = children[0].Acquire;
          bool noneAcquire = !children[0].Acquire;
          double commonRate = double.NaN;
          bool rateInvalid = false;
          // children[0] is visited again here, which leaves both flags unchanged. Only acquiring
          // children take part in the rate check.
          foreach (SharedVarInfo child in children)
          {
            allAcquire &= child.Acquire;
            noneAcquire &= !child.Acquire;
            rateInvalid |= child.UpdateRateInvalid;
            if (child.Acquire)
            {
              // double.NaN.Equals(double.NaN) is true in .NET, whereas == would be false, so this
              // finds the first acquiring child.
              if (commonRate.Equals(double.NaN))
                commonRate = child.UpdateRate;
              else
                rateInvalid |= commonRate != child.UpdateRate;
            }
          }
          // Example: acquiring children at 0.1 and 0.5 mark this node invalid and leave its rate
          // alone. Children at 0.2 (acquiring) and 0.5 (not acquiring) give this node a rate of
          // 0.2.
          if (rateInvalid)
            this.UpdateRateInvalid = true;
          else
          {
            this.UpdateRateInvalid = false;
            if (!commonRate.Equals(double.NaN))
              this.DoSetUpdateRate(commonRate, false);
          }
          // A mix of acquiring and non-acquiring children leaves this node's flag as it was.
          if (allAcquire && !this.Acquire)
            this.DoSetAcquire(true, false);
          if (noneAcquire && this.Acquire)
            this.DoSetAcquire(false, false);
        }
      }
      if (this.Parent == null)
        return;
      this.Parent.ValidateChildren();
    }

    [Category("Monitoring")]
    public double UpdateRate
    {
      get
      {
        return this.m_UpdateRate;
      }
      set
      {
        // Rate edits are ignored while the node is not acquiring.
        if (this.m_UpdateRate == value || !this.m_Acquire)
          return;
        this.Manager.Observer.SendBeginChangesEventForPropertyGrid();
        this.SetUpdateRate(value);
      }
    }

    public void SetUpdateRate(double value)
    {
      // Children are updated first, so their ValidateChildren calls see the new rate before this
      // node's own change climbs further.
      if (this.m_UpdateRate == value || !this.m_Acquire)
        return;
      if (!this.IsSharedVariable())
      {
        foreach (SharedVarInfo child in this.GetChildren())
          child.SetUpdateRate(value);
      }
      this.DoSetUpdateRate(value, true);
    }

    private void DoSetUpdateRate(double value, bool validate)
    {
      if (this.m_UpdateRate == value)
        return;
      this.m_UpdateRate = value;
      Helpers.SendEvent(this.UpdateRateChanged, this, EventArgs.Empty);
      if (this.Parent == null || !validate)
        return;
      this.Parent.ValidateChildren();
    }

    [Browsable(false)]
    public BrowserItem BrowserItem
    {
      get
      {
        return this.m_BrowserItem;
      }
      set
      {
        this.m_BrowserItem = value;
      }
    }

    [Browsable(false)]
    public int ImageIndex
    {
      get
      {
        return this.m_ImageIndex;
      }
      set
      {
        this.m_ImageIndex = value;
      }
    }

    [Browsable(false)]
    public bool ChildItemsEnumerated
    {
      get
      {
        return this.m_ChildItemsEnumerated;
      }
      private set
      {
        this.m_ChildItemsEnumerated = value;
      }
    }

    public event EventHandler AcquireChanged;
    public event EventHandler UpdateRateChanged;
    public event EventHandler GetChildrenAsyncComplete;

    public SharedVarInfo(SharedVarManager manager, string path)
    {
      this.m_Manager = manager;
      this.m_Path = path;
    }

    public SharedVarInfo(SharedVarManager manager, BrowserItem item)
      : this(manager, item, item.Name)
    {
    }

    public SharedVarInfo(SharedVarManager manager, BrowserItem item, string name)
      : this(manager, item, name, -1)
    {
    }

    public SharedVarInfo(SharedVarManager manager, BrowserItem item, string name, int imageIndex)
    {
      this.m_Manager = manager;
      // Every instance subscribes to the shared browser's event, so the handler must match
      // completions to the node that asked for them.
      this.m_Manager.Browser.GetSubitemsCompleted += new EventHandler<GetSubitemsCompletedEventArgs>(this.m_Browser_GetSubitemsCompleted);
      this.m_BrowserItem = item;
      this.m_Name = name;
      // -1 means no explicit index, and one is then chosen from the browser item type.
      if (imageIndex != -1)
      {
        this.m_ImageIndex = imageIndex;
      }
      else
      {
        switch (this.BrowserItem.ItemType)
        {
          case VariableItemType:
            this.m_ImageIndex = 0;
            break;
          case MachineItemType:
            this.m_ImageIndex = 2;
            break;
          default:
            this.m_ImageIndex = 3;
            break;
        }
      }
    }

    /// <summary>
    /// Clearing the enumerated flag makes the next GetChildren query the browser again for the new
    /// item.
    /// </summary>
    public void Reset(BrowserItem browserItem)
    {
      this.m_BrowserItem = browserItem;
      this.m_Name = browserItem.Name;
      this.m_Children.Clear();
      this.ChildItemsEnumerated = false;
    }

    public void AddChild(SharedVarInfo child)
    {
      // Duplicates are skipped, but Parent is always reassigned.
      if (!this.m_Children.Contains(child))
        this.m_Children.Add(child);
      child.Parent = this;
    }

    public List<SharedVarInfo> GetChildren()
    {
      // Enumerates from the browser only once. A node without a browser item just returns whatever
      // children were added by hand.
      if (!this.ChildItemsEnumerated && this.m_BrowserItem != null)
      {
        try
        {
          foreach (BrowserItem browserItem in this.m_Manager.Browser.GetSubitems(this.m_BrowserItem))
          {
            SharedVarInfo sharedVar = this.Manager.GetSharedVar(browserItem);
            this.AddChild(sharedVar);
          }
        }
        catch (Exception)
        {
        }
        this.ChildItemsEnumerated = true;
      }
      return this.m_Children;
    }

    public void GetChildrenAsync()
    {
      if (this.m_BrowserItem == null)
        return;
      // Passing this as the user state lets m_Browser_GetSubitemsCompleted recognise the reply.
      this.m_Manager.Browser.GetSubitemsAsync(this.m_BrowserItem, this);
    }

    public SharedVarInfo.ConnectionResult Validate()
    {
      SharedVarInfo.ConnectionResult connectionResult = SharedVarInfo.ConnectionResult.Success;
      try
      {
        Type variableType = this.m_BrowserItem.GetVariableType();
        // A declared type of object does not say what the variable holds, so one value is read
        // from a live subscriber to learn its runtime type.
        if (variableType == typeof (object))
        {
          NetworkVariableBufferedSubscriber<object> subscriber = new NetworkVariableBufferedSubscriber<object>(this.Path);
          subscriber.Connect();
          try
          {
            variableType = subscriber.ReadData().GetValue().GetType();
          }
          finally
          {
            // Disconnect runs even if reading fails; the exception then reaches the outer catch
            // and gives Failure.
            subscriber.Disconnect();
          }
        }
        // An empty Guid means the type has no mapping and is reported as UnsupportedType.
        this.m_DataType = DotNetCSHelpers.GetLVTypeGuid(variableType);
        if (variableType == null)
          connectionResult = SharedVarInfo.ConnectionResult.Failure;
        else if (this.m_DataType == Guid.Empty)
          connectionResult = SharedVarInfo.ConnectionResult.UnsupportedType;
      }
      catch (Exception)
      {
        connectionResult = SharedVarInfo.ConnectionResult.Failure;
      }
      // Only non-success results are passed to the manager.
      if (connectionResult != SharedVarInfo.ConnectionResult.Success)
        this.Manager.SetConnectError(this, connectionResult);
      this.LastConnectionResult = connectionResult;
      return connectionResult;
    }

    public bool IsSharedVariable()
    {
      BrowserItem browserItem = this.BrowserItem;
      bool isVariable = false;
      // A null browser item counts as a non-variable, so path-only nodes are treated as
      // containers.
      if (browserItem != null && (browserItem.ItemType == VariableItemType || browserItem.ItemType == SubVariableItemType || browserItem.ItemType == ImplicitVariableItemType))
        isVariable = true;
      return isVariable;
    }

    private void m_Browser_GetSubitemsCompleted(object sender, GetSubitemsCompletedEventArgs e)
    {
      if (e.UserState != this)
        return;
      // The node is marked enumerated even when the request failed.
      this.ChildItemsEnumerated = true;
      if (e.Error == null && e.Items != null)
      {
        foreach (BrowserItem browserItem in e.Items)
          this.AddChild(this.Manager.GetSharedVar(browserItem));
      }
      else
        this.m_ImageIndex = 4;
      if (this.GetChildrenAsyncComplete == null)
        return;
      this.GetChildrenAsyncComplete(this, EventArgs.Empty);
    }

    public void FilterProperties(PropertyDescriptorCollection props)
    {
      // UpdateRate is shown in the property grid only while acquiring with a single consistent
      // rate, so a conflicting or unused rate cannot be edited there.
      if (this.Acquire && !this.UpdateRateInvalid)
        return;
      PropertyDescriptor propertyDescriptor = props["UpdateRate"];
      props.Remove(propertyDescriptor);
    }

    public bool GetHelpPath(out string path)
    {
      // Always succeeds, giving the same help prefix for every node.
      path = "SharedVarChannelView_";
      return true;
    }

    public enum ConnectionResult
    {
      Unknown,
      Success,
      Failure,
      UnsupportedType,
    }
  }
}
