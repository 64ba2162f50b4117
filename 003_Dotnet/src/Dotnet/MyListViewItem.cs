/*
 * A list view row that also carries a participant's name, age, weight, sex and number. The
 * properties only store these values; they never change the row's displayed text.
 */
using System;
using System.Windows.Forms;

namespace DotNet
{
  [Serializable]
  public class MyListViewItem : ListViewItem
  {
    string sName, sSex, sAge, sWeight;
    int iNumber;

    public MyListViewItem()
     {}
    public string PersonName
    {
      get { return sName; }
      set { sName = value; }
    }

    public string Age
    {
      get { return sAge; }
      set { sAge = value; }
    }

    public string Weight
    {
      get { return sWeight; }
      set { sWeight = value; }
    }

    public string Sex
    {
      get { return sSex; }
      set { sSex = value; }
    }

    public int Number
    {
      get { return iNumber; }
      set { iNumber = value; }
    }

  }
}
