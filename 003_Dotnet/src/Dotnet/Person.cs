/*
 * Serializable participant record. Name, sex, age and weight are strings and number is an int,
 * matching the property types of CreateNewPerson, and every property stores its value unchanged.
 */
using System;


namespace DotNet
{
[Serializable]
public class Person
 {
   private string sName, sSex, sAge, sWeight;
   /// <summary>
   /// Defaults to 0, the same value CreateNewPerson.Number returns when no box is checked.
   /// </summary>
   private int iNumber;
   public Person()
   {
   }
   public string PersonName

  {
    get { return sName; }
    set { sName = value; }
   }

   public string Age
   {
     get
      {
       return sAge;
      }
    set
      {
      sAge = value;
     
      }
   }

   public string Weight
   {
     get
      {
       return sWeight;
      }
    set
      {
      sWeight = value;
     
      }
   }

   public string Sex
   {
    get { return sSex; }
    set
      { sSex = value;
     
      }
   }

   public int Number
   {
     get { return iNumber; }
     set { iNumber = value; }
   }

   }
}
