using System;

namespace obbeVo.Common 
{
  /// <summary>
  /// Further implementation of Element type
  /// With specifically typed Children and Parent
  /// </summary>
  /// <typeparam name="CT">Child Type</typeparam>
  /// <typeparam name="PT">ParentType</typeparam>
  public class Element<CT, PT> : Element 
  {
		/// <summary>
		/// The casts go through object so generic parameters compile. A wrong runtime type throws
		/// InvalidCastException.
		/// </summary>
		public new CT this[int Index] 
    {
			get { return (CT)(object)(base[Index]); }
			// A value that is not an Element is stored as null.
			set { base[Index] = (object)value as Element; }
		}

		public new CT this[string Name] 
    {
			get { return (CT)(object)base[Name]; }
			set { base[Name] = (object)value as Element; }
		}

		public new PT Parent 
    {
			get { return (PT)(object)base.Parent; }
		}

		public new CT AddChild(Element Child) 
    {
			return (CT)(object)base.AddChild(Child);
		}

		/// <summary>
		/// Implicit cast to child type.
		/// </summary>
		public static implicit operator CT(Element<CT, PT> Element)
		{
			return (CT)(object)Element;
		}
		/// <summary>
		/// Implicit cast from child type.
		/// </summary>
		public static implicit operator Element<CT, PT>(CT CTElement)
		{
			return (Element<CT, PT>)(object)CTElement;
		}
	}
}
