/*
 * Collects a participant's name, weight, age, number and sex in controls built from arrays, and
 * exposes each value through a property that reads or writes those controls directly. Text fields
 * start as "0", and no input is validated. Number is the 1-based position of a checkbox, and Sex
 * is the caption of the checked radio button.
 */
using System;
using System.Drawing;
using System.Windows.Forms;

namespace DotNet
{
  public class CreateNewPerson : ChooseDialog
  {
    GroupBox[] gbx;
    Label[] lbl;
    CheckBox[] cbNum;
    RadioButton[] rbSex;
    TextBox  tName,tWeight,tAge;

    /// <summary>
    /// Captions pair with controls by index: sGb with gbx, sLbl with lbl, sNum with cbNum. sLbl and
    /// sNum also set how many labels and checkboxes are made.
    /// </summary>
    string[] sGb = new string[] {"Номер","Пол"};
    string[] sLbl = new string[] {"Имя","Вес","Возраст"};
    string[] sNum = new string[] {"1-й номер", "2-й номер", "3-й номер","4-й номер"};

    public CreateNewPerson()
    {
      Text = "Создать нового участника";
      Font = new Font(FontFamily.GenericSansSerif, 10);

      gbx = new GroupBox[2];
      for (int i = 0; i < gbx.Length; i++)
       {
         gbx[i] = new GroupBox();
         gbx[i].Text = sGb[i];
         gbx[i].Parent = this;
       }
      gbx[0].Size = new Size(120,140);
      gbx[1].Size = new Size(100,80);
      gbx[0].Location = new Point(10,65);
      gbx[1].Location = new Point(250, 100);
      



      tName = new TextBox();
      tName.Location = new Point(100, 20);
      tName.Size = new Size(200, 25);
      tName.Text = "0";
      tName.Parent = this;

      tWeight = new TextBox();
      tWeight.Location = new Point(150, 100);
      tWeight.Size = new Size(60, 25);
      tWeight.Text = "0";
      tWeight.Parent = this;

      tAge = new TextBox();
      tAge.Location = new Point(150, 150);
      tAge.Size = new Size(60, 25);
      tAge.Text = "0";
      tAge.Parent = this;


      lbl = new Label[sLbl.Length];
      for (int i = 0; i < lbl.Length; i++)
      { 
       lbl[i] = new Label();
       lbl[i].TextAlign = ContentAlignment.MiddleCenter;
       lbl[i].Text = sLbl[i];
       lbl[i].AutoSize = true;
       lbl[i].Parent = this;
      }
      lbl[0].Location = new Point(50, 20);
      lbl[1].Location = new Point(150, 80);
      lbl[2].Location = new Point(150, 130);


      cbNum = new CheckBox[sNum.Length];
      for (int i = 0; i < cbNum.Length; i++)
       {
        cbNum[i] = new CheckBox();
        cbNum[i].Checked = false;
        cbNum[i].Size = new Size(90, 25);
        // Boxes are spaced 30 pixels apart, so index 3 lands at y=105 inside the 140-pixel-high
        // group box.
        cbNum[i].Location = new Point(10,15+i*30);
        cbNum[i].Text = sNum[i];
        cbNum[i].Parent = gbx[0];
       }

      rbSex = new RadioButton[2];
      for (int i = 0; i < rbSex.Length; i++)
       {
        rbSex[i] = new RadioButton();
        rbSex[i].Size = new Size(80, 25);
        rbSex[i].Location = new Point(10, 15+i*30);
        rbSex[i].Parent = gbx[1];
       }
      rbSex[0].Text = "Мужской";
      rbSex[1].Text = "Женский";
      // Preselecting the first option lets Sex return a caption even when the user picks nothing.
      rbSex[0].Checked = true;
     }
    public string PersonName
    {
      get { return  tName.Text; }
      set { tName.Text = value; }
    }

    public string Weight
    {
      get { return tWeight.Text; }
      set { tWeight.Text = value; }
    }

    public string Age
    {
      get { return tAge.Text; }
      set { tAge.Text = value; }
    }

    /// <summary>
    /// Checkboxes are not exclusive. If boxes 2 and 4 are checked, the first match gives 2, and
    /// with none checked the result is 0.
    /// </summary>
    public int Number
    {
      get
       {
        Int32 iIndex = 0;
        for (int i = 0;i < cbNum.Length; i++)
         if (cbNum[i].Checked) { iIndex = i+1 ; break;}
        return iIndex;
       }
      // Values outside 1..4, including 0, are ignored. The setter never clears boxes, so earlier
      // checks remain.
      set { if (value > 0 && value <= cbNum.Length) cbNum[value-1].Checked = true; }
    }

    public string Sex
    {
      get
       {
        string sSx = string.Empty;
        for (int i = 0; i < rbSex.Length; i++)
         if (rbSex[i].Checked) {sSx = rbSex[i].Text; break;}
        return sSx;
       }
    
      // A value matching neither caption leaves the current selection unchanged.
      set { for (int i = 0; i < rbSex.Length; i++)
              if(value == rbSex[i].Text) rbSex[i].Checked = true; }
    }

  }

}
