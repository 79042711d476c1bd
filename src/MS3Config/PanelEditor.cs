using System;
using System.Xml;
using obbeVo.Common;

namespace MS3Config
{
    /// <summary>
    /// One panel of the shell: a background, whose children are the layout attributes it sets, or a
    /// dialog or pop-up, which shows one of the backgrounds
    /// </summary>
    public class PanelEditor : Element
    {
        public enum PanelType { Background, Dialog, PopUp }

        /// <summary>
        /// The backgrounds a dialog or pop-up panel can show, each the Name of a background panel
        /// </summary>
        public class BackgroundChoice
        {
            /// <summary>
            /// Shown while the panel is not Enabled
            /// </summary>
            public string Original;
            /// <summary>
            /// The stock choice
            /// </summary>
            public string Default;
            /// <summary>
            /// Shown while the panel is Enabled
            /// </summary>
            public string BackgroundPanelName;
        }

        /// <summary>
        /// One attribute of a dialog's layout file: the attribute Attribute of the element at the XPath
        /// Node takes Value, the Name of an image
        /// </summary>
        public class AttributeChange : Element
        {
            string _node, _attribute, _value, _newValue;
            bool _pending;

            public string Node { get { return _node; } }
            public string Attribute { get { return _attribute; } }

            /// <summary>
            /// The pending NewValue if there is one, otherwise the stored value
            /// </summary>
            public string Value { get { return _pending ? _newValue : _value; } }

            /// <summary>
            /// Marks a change that Flush makes the stored value
            /// </summary>
            public string NewValue { get { return _newValue; } set { _newValue = value; _pending = true; _changed = true; } }

            public void Flush()
            {
                if (_pending)
                    _value = _newValue;
                _pending = false;
                _changed = false;
            }

            public override XmlNode SerializeSelf(XmlNode Parent, bool Traverse)
            {
                XmlNode Root = base.SerializeSelf(Parent, Traverse);
                Root.Attributes.Append(Parent.OwnerDocument.CreateAttribute("Node")).Value = _node;
                Root.Attributes.Append(Parent.OwnerDocument.CreateAttribute("Attribute")).Value = _attribute;
                Root.Attributes.Append(Parent.OwnerDocument.CreateAttribute("Value")).Value = Value;
                return Root;
            }

            public override void DeSerializeSelf(XmlNode root, bool traverse)
            {
                base.DeSerializeSelf(root, traverse);
                _node = root.Attributes["Node"].Value;
                _attribute = root.Attributes["Attribute"].Value;
                _value = root.Attributes["Value"].Value;
                _pending = false;
            }
        }

        PanelType _type;
        string _displayName;
        bool _enabled, _applied;
        BackgroundChoice _background;

        public PanelType Type { get { return _type; } }
        public string DisplayName { get { return _displayName; } }
        public bool Enabled { get { return _enabled; } set { _enabled = value; _changed = true; } }

        /// <summary>
        /// True when the last Flush wrote this panel's layout with Enabled on
        /// </summary>
        public bool Applied { get { return _applied; } internal set { _applied = value; } }

        /// <summary>
        /// Null for a background panel
        /// </summary>
        public BackgroundChoice Background { get { return _background; } }

        public override Element CreateChild(string ClassName)
        {
            return new AttributeChange();
        }

        /// <summary>
        /// Makes the pending values the stored ones once the layouts are written
        /// </summary>
        public void Flush()
        {
            foreach (AttributeChange Change in this)
                Change.Flush();
            _changed = false;
        }

        public override XmlNode SerializeSelf(XmlNode Parent, bool Traverse)
        {
            XmlDocument D = Parent.OwnerDocument;
            XmlNode Root = base.SerializeSelf(Parent, Traverse);
            Root.Attributes.Append(D.CreateAttribute("Type")).Value = _type.ToString();
            Root.Attributes.Append(D.CreateAttribute("DisplayName")).Value = _displayName;
            Root.Attributes.Append(D.CreateAttribute("Enabled")).Value = _enabled.ToString();
            Root.Attributes.Append(D.CreateAttribute("Applied")).Value = _applied.ToString();
            if (_background != null)
            {
                Root.Attributes.Append(D.CreateAttribute("Original")).Value = _background.Original;
                Root.Attributes.Append(D.CreateAttribute("Default")).Value = _background.Default;
                Root.Attributes.Append(D.CreateAttribute("BackgroundPanelName")).Value = _background.BackgroundPanelName;
            }
            return Root;
        }

        public override void DeSerializeSelf(XmlNode root, bool traverse)
        {
            base.DeSerializeSelf(root, traverse);
            _type = (PanelType)Enum.Parse(typeof(PanelType), root.Attributes["Type"].Value);
            _displayName = root.Attributes["DisplayName"].Value;
            _enabled = Convert.ToBoolean(root.Attributes["Enabled"].Value);
            _applied = Convert.ToBoolean(root.Attributes["Applied"].Value);
            _background = null;
            if (_type != PanelType.Background)
            {
                _background = new BackgroundChoice();
                _background.Original = root.Attributes["Original"].Value;
                _background.Default = root.Attributes["Default"].Value;
                _background.BackgroundPanelName = root.Attributes["BackgroundPanelName"].Value;
            }
        }
    }
}
