using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Xml;

namespace obbeVo.Common
{
    //Represents a standardized element containing child elements, a single name specification, and naming system with a couple of useful overrides
    public class Element : IEnumerable
    {
        protected List<Element> _children = new List<Element>() { };

        protected bool _changed = false;

        string _name;
        Element _parent;

        public virtual bool Changed 
        { 
            get 
            {
                // A collapsed element reports only its own flag and does not load its children to
                // check theirs.
                if (!Expanded)
                {
                    return _changed;
                }
                else
                {
                    if (_changed)
                    {
                        return true;
                    }
                    else
                    {
                        foreach (Element E in this)
                        {
                            if (E.Changed)
                            {
                                return true;
                            }
                        }

                        return false;
                    }
                }
            }
        }

        //This Name used to identify the element within the parent
        public string Name { get { return _name; } set { _name = value; _changed = true; } }

        //Container in which this element is child of.  Cannot set this directly.  Use Virtual AttachTo/Detatch
        public virtual Element Parent { get { return _parent; } }

        //The number of elements within this collection.  This replicates count of children of a regular element for convenience
        public int Count { get { Check(); return _children.Count; } }

        //The nummeric index of the element within the parent
        public int Index { get { return (_parent != null ? _parent.IndexOfChild(this) : -1); } }

        //Constructors that revert to defaults
        public Element() { }

        //Constructor overrides creating elements
        public Element(Element Parent) { AttachTo(Parent); }

        public Element(string Name) { this._name = Name; }
        
        public Element(Element Parent, string Name) { this._name = Name; AttachTo(Parent); }

        //Destructor detatches the element from its parent
        ~Element() { Detatch(); }

        //Attach and detatch only set the parent reference
        public virtual void AttachTo(Element Parent) { _parent = Parent; }

        public virtual void Detatch() { _parent = null; }

        public virtual bool ContainsChild(Element Child) { return _children.Contains(Child); }

        public virtual int IndexOfChild(Element Child) { return _children.IndexOf(Child); }

        //Overrides for child when you don't know if element items are children or not
        public virtual Element this[int Index] { get { Check();  return _children[Index]; } set { _children[Index] = value; _changed = true; } }
        public virtual Element this[string Name] 
        { 
            get 
            {
                Check();

                for (int i = 0; i < _children.Count; i++)
                {
                    if (_children[i].Name == Name)
                    {
                        return _children[i];
                    }
                }

                return null;
            } 
            set 
            {
                // Every child with a matching name is replaced, and _changed is not set here.
                for(int i = 0; i < _children.Count; i++)
                {
                    if (_children[i].Name == Name)
                    {
                        _children[i] = value;
                    }
                }
            } 
        }

        //Adds the child and handles parent assignment
        public virtual Element AddChild(Element Child) 
        { 
            _children.Add(Child);
            Child.AttachTo(this);

            _changed = true;
            return Child; 
        }

        public virtual void RemoveChild(Element Child) 
        { 
            _children.Remove(Child);
            Child.Detatch();

            _changed = true;
        }

        public override string ToString()
        {
            return _name;
        }

        public IEnumerator GetEnumerator()
        {
            return new ElementEnumerator(this);
        }

        public void Check()
        {
            // Expanded is set only when initialized and not yet loaded, so repeated access does
            // not reload.
            if (Initialized && !Expanded)
            {
                Expanded = true;
            }
        }

        public virtual bool Initialized
        {
            get
            {
                return true;
            }
        }

        public virtual bool Expanded
        {
            get
            {
                return true;
            }
            set
            {
                //Default object cannot be collapsed or expanded anyway
            }
        }
        
        //Creates Derived Element objects by class name
        public virtual Element CreateChild(string ClassName)
        {
            return null;
        }

        //Returns the XMLized version of the system.
        //DeSerialize is the reverse.  Operating on a passed XMLNode will reassemble the object
        public virtual XmlNode SerializeSelf(XmlNode Parent)
        {
            return SerializeSelf(Parent, true);
        }
        public virtual XmlNode SerializeSelf(XmlNode Parent, bool Traverse)
        {
            Check();

            // The element tag is the runtime class name. DeSerializeSelf requires the same name,
            // so renaming a derived class breaks saved XML.
            XmlNode Root = Parent.AppendChild(Parent.OwnerDocument.CreateElement(this.GetType().Name));

            if (_name != null)
            {
                Root.Attributes.Append(Parent.OwnerDocument.CreateAttribute("Name")).Value = _name;
            }


            if (Traverse)
            {
                SerializeChildren(Root);
            }

            return Root;
        }
        public virtual void SerializeChildren(XmlNode Root)
        {
            foreach (Element Child in this)
            {
                Child.SerializeSelf(Root);
            }
        }

        public virtual void DeSerializeSelf(XmlNode root)
        {
            DeSerializeSelf(root, true);
        }
        public virtual void DeSerializeSelf(XmlNode root, bool traverse)
        {
            if (this.GetType().Name != root.Name)
            {
                throw new Exception("Attempt to deserialize element of type (" + GetType().Name + ") with content of type (" + root.Name + ")");
            }

            if (root.Attributes["Name"] != null)
            {
                _name = root.Attributes["Name"].Value;
            }

            if (traverse)
            {
                DeSerializeChildren(root);
            }

            _changed = false;
        }
        public virtual void DeSerializeChildren(XmlNode Root)
        {
            // Existing children are dropped before rebuilding. CreateChild must return a non-null
            // element for every XML child node.
            _children.Clear();

            foreach (XmlNode Child in Root)
            {
                AddChild(CreateChild(Child.Name)).DeSerializeSelf(Child);
            }
        }

        
        //Clone a structure
        public virtual object Clone()
        {
            // Only the name, parent and changed flag are copied; the children are not.
            Element newElement = new Element(Parent, Name);
            newElement._changed = _changed;

            return newElement;
        }

        //Enumerates children of this passed element
        private class ElementEnumerator : IEnumerator
        {
            private Element _collection;
            private int _index = -1;

            public ElementEnumerator(Element Collection)
            {
                _collection = Collection;
                _collection.Check();
            }

            object IEnumerator.Current
            {
                get
                {
                    // Each step goes through the indexer, which calls Check again; this is cheap
                    // once expanded.
                    return _collection[_index];
                }
            }

            bool IEnumerator.MoveNext()
            {
                return ++_index < _collection.Count;
            }

            void IEnumerator.Reset()
            {
                _index = -1;
            }
        }
    }

    //Class for using Element with C# type assignment implicit switching
    public class ElementRoot<CT> : Element
    {
        public new CT this[int Index]
        {
            get { return (CT)(object)base[Index]; }
            set { base[Index] = (object)value as Element; }
        }

        public new CT this[string Name]
        {
            get { return (CT)(object)base[Name]; }
            set { base[Name] = (object)value as Element; }
        }

        public new CT AddChild(Element Child)
        {
            return (CT)(object)base.AddChild(Child);
        }

        public static implicit operator CT(ElementRoot<CT> Element) { return (CT)(System.Object)Element; }
        public static implicit operator ElementRoot<CT>(CT CTElement) { return (ElementRoot<CT>)(System.Object)CTElement; }
    }
}
