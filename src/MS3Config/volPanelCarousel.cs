/*
 * Mirrors a list of shell panels between the registry and an element tree so they can be edited,
 * saved to XML and written back. PanelCarouselEditor reads numbered subkeys under the Panels key
 * into PanelCarouselEntry children, then expands each entry so it reads its own values from its
 * Panels subkey and its Layouts subkey. Entries find their Panels subkey by their position in the
 * editor, so both loading and Flush depend on child order. Editor Flush deletes the whole Panels
 * key before each entry rewrites its subkey and its Layouts key, and Revert collapses and reloads
 * to discard edits.
 */
using obbeVo.Common;
using System.Xml;
using obbeVo.Diagnostics;
using System;
using System.Linq;
using obbeVo.Win32;  

namespace MS3Config
{
    public class PanelCarouselEditor : obbeVo.Common.ElementRoot<PanelCarouselEntry>
    {

        /// <summary>
        /// Counts as loaded only when it has children, so with no panels stored every Check reads
        /// the registry again.
        /// </summary>
        public override bool Expanded
        {
            get
            {
                return _children.Count > 0;
            }
            set
            {
                //Load
                if (value && !Expanded)
                {
                    _children.Clear();

                    // Reads subkeys 0, 1, 2 and so on, stopping at the first index with no
                    // readable Name, so subkeys 0, 1 and 3 load only two panels; at most 100 are
                    // read.
                    for(int i = 0; i < 100; i++)
                    {
                        string name = "";

                        if (Registry.GetStringValue(Registry.HKLM, @"Software\Spb Software House 2\Spb Mobile Shell\NowScreen\Panels\" + i.ToString(), "Name", ref name) == 0)
                        {
                            // Colons and trailing nulls are stripped from the stored name. Flush
                            // writes the name back as ":" plus the name in upper case.
                            AddChild(new PanelCarouselEntry(name.Replace(":", "").Replace("\0", "")));
                        }
                        else
                        {
                            break;
                        }
                    }

                    foreach (PanelCarouselEntry Entry in this)
                    {
                        // Entries are expanded only after all are attached, since each reads its
                        // Panels subkey through Index, which needs its parent; a name mismatch or
                        // a missing required value throws out of this setter.
                        Entry.Expanded = true;
                    }

                    // AddChild marked the editor as changed, but a fresh load is not an edit.
                    _changed = false;
                }
                //Unload
                else if (!value)
                {
                    _children.Clear();
                }
            }
        }
        
        public override Element CreateChild(string ClassName)
        {
            // The class name is ignored and the name left null; DeSerializeSelf then fills it from
            // the XML Name attribute.
            return new PanelCarouselEntry(null);
        }

        public void Revert()
        {
            // Collapsing clears the children so the following expand rereads the registry,
            // dropping unsaved edits.
            this.Expanded = false;
            this.Expanded = true;
        }

        public void Flush()
        {
            GL.Post("Flushing PanelCarouselEditor");
            
            //This nukes out the keys so that we can redefine the whole thing
            Registry.DeleteKey(Registry.HKLM, @"Software\Spb Software House 2\Spb Mobile Shell\NowScreen\Panels");
            // Recreating the key empty means panels removed from the list leave no subkeys, and
            // each entry's Flush numbers its subkey by its current position.
            Registry.CreateKey(Registry.HKLM, @"Software\Spb Software House 2\Spb Mobile Shell\NowScreen\Panels");

            foreach (PanelCarouselEntry Child in this)
            {
                Child.Flush();
            }

            _changed = false;
        }
    }

    public class PanelCarouselEntry : obbeVo.Common.Element
    {
        /// <summary>
        /// These fields are filled from the registry on first access through Check, or directly by
        /// the full constructor or by DeSerializeSelf.
        /// </summary>
        string _displayName;
        string _panelFileName;
        bool _isHomePanel;
        bool _manageFavsEnabled;
        string _mode;
        bool _dualModeAvailable;
        
        /// <summary>
        /// Getters call Check, which loads this entry from the registry while the display name is
        /// still empty or null.
        /// </summary>
        public string DisplayName {get { Check(); return _displayName;} set { _displayName = value; _changed = true; } }
        public string PanelFileName { get { Check(); return _panelFileName; } }
        public string Mode { get { Check(); return _mode; } }

        //Basic load/unload/refresh of configuration data should be done with the PanelCarouselEditor
        public PanelCarouselEntry(string Name) : base(Name) { }
        
        //Loading custom config elemnts should be done using this constructor
        public PanelCarouselEntry(string Name, string DisplayName, string PanelFileName, bool HomePanel, bool ManageFavs, string Mode, bool DualMode)
            : base(Name)
        {
            _panelFileName = PanelFileName;
            _displayName = DisplayName;
            _isHomePanel = HomePanel;
            _manageFavsEnabled = ManageFavs;
            _mode = Mode;
            _dualModeAvailable = DualMode;
        }

        public override bool Expanded
        {
            get
            {
                // An entry whose Text value is empty therefore counts as unloaded and is read
                // again on every access.
                return _displayName != "" && _displayName != null;
            }
            set
            {
                //Load is only called by root container so we can be sure the parent is a valid, loaded PanelCarouselEditor
                if (value && !Expanded)
                {
                    string PanelName = "";
                    uint outValue32 = 0;

                    Registry.GetStringValue(
                        Registry.HKLM, 
                        @"Software\Spb Software House 2\Spb Mobile Shell\NowScreen\Panels\" + Index.ToString(), 
                        "Name", 
                        ref PanelName);

                    // Names are stored as a colon plus upper case, so Name "clock" matches a
                    // stored ":CLOCK" once the colon is stripped and Name is upper-cased.
                    if (Name.ToUpper() != PanelName.Replace(":", "").Replace("\0", ""))
                    {
                        throw new Exception("Name does not match panel referenced by index");
                    }
                    
                    int iDisplayName = Registry.GetStringValue(
                        Registry.HKLM, 
                        @"Software\Spb Software House 2\Spb Mobile Shell\NowScreen\Panels\" + Index.ToString(), 
                        "Text", 
                        ref _displayName);

                    _displayName = _displayName.Replace("\0", "");

                    // The unnamed default value of the Layouts subkey holds the panel file name,
                    // which in turn names the value holding the mode.
                    int iPanelFileName = Registry.GetStringValue(
                        Registry.HKLM, 
                        @"Software\Spb Software House 2\Spb Mobile Shell\NowScreen\Layouts\:" + Name.ToUpper(), 
                        "", 
                        ref _panelFileName);

                    _panelFileName = _panelFileName.Replace("\0", "");

                    outValue32 = 0;

                    // Home and ManageFavs are optional: a missing value, or zero, gives false.
                    _isHomePanel = Registry.GetDWORDValue(Registry.HKLM, @"Software\Spb Software House 2\Spb Mobile Shell\NowScreen\Panels\" + Index.ToString(), "Home", ref outValue32) == 0
                        && Convert.ToBoolean(outValue32);

                    outValue32 = 0;

                    _manageFavsEnabled = Registry.GetDWORDValue(Registry.HKLM, @"Software\Spb Software House 2\Spb Mobile Shell\NowScreen\Panels\" + Index.ToString(), "ManageFavs", ref outValue32) == 0
                        && Convert.ToBoolean(outValue32);

                    int iMode = Registry.GetStringValue(
                        Registry.HKLM, 
                        @"Software\Spb Software House 2\Spb Mobile Shell\NowScreen\Layouts\:" + Name.ToUpper(), 
                        _panelFileName, 
                        ref _mode);

                    _mode = _mode.Replace("\0", "");

                    // Dual mode is only the existence of a value named after the file name plus
                    // "2"; PanelName is reused as scratch for its content.
                    this._dualModeAvailable = Registry.GetStringValue(
                        Registry.HKLM,
                        @"Software\Spb Software House 2\Spb Mobile Shell\NowScreen\Layouts\:" + Name.ToUpper(), 
                        _panelFileName + "2", 
                        ref PanelName)
                        == 0;

                    // Only Text, the layout default value and the mode are required; Home,
                    // ManageFavs and the dual mode value may be absent.
                    if (iDisplayName != 0 || iPanelFileName != 0 || iMode != 0)
                    {
                        throw new Exception("Registry key missing");
                    }

                    _changed = false;
                }
            }
        }

        public override XmlNode SerializeSelf(XmlNode parent)
        {
            XmlDocument d = parent.OwnerDocument;
            // Traverse is false because entries hold no children; strings go in attributes and
            // flags in child elements.
            XmlNode root = base.SerializeSelf(parent, false);
            root.Attributes.Append(d.CreateAttribute("DisplayName")).Value = _displayName;
            root.Attributes.Append(d.CreateAttribute("PanelFileName")).Value = _panelFileName;
            root.Attributes.Append(d.CreateAttribute("Mode")).Value = _mode;
            root.AppendChild(d.CreateElement("IsHomePanel")).InnerText = Convert.ToString(_isHomePanel);
            root.AppendChild(d.CreateElement("ManageFavsEnabled")).InnerText = Convert.ToString(_manageFavsEnabled);
            root.AppendChild(d.CreateElement("DualModeAvailable")).InnerText = Convert.ToString(_dualModeAvailable);

            return root;
        }

        public override void DeSerializeSelf(XmlNode root)
        {
            base.DeSerializeSelf(root, false);
            // Expects the attributes and child elements SerializeSelf writes; base.DeSerializeSelf
            // has already checked the node name and cleared the changed flag.
            _displayName = root.Attributes["DisplayName"].Value;
            _panelFileName = root.Attributes["PanelFileName"].Value;
            _mode = root.Attributes["Mode"].Value;
            _isHomePanel = Convert.ToBoolean(root.SelectSingleNode("IsHomePanel").InnerText);
            _manageFavsEnabled = Convert.ToBoolean(root.SelectSingleNode("ManageFavsEnabled").InnerText);
            _dualModeAvailable = Convert.ToBoolean(root.SelectSingleNode("DualModeAvailable").InnerText);
        }

        public void Flush()
        {
            string LayoutKeyName = @"Software\Spb Software House 2\Spb Mobile Shell\NowScreen\Layouts\:" + this.Name.ToUpper();

            //This nukes out the keys so that we can redefine the structure cleanly
            Registry.DeleteKey(Registry.HKLM, LayoutKeyName);
            // Deleting the Layouts key first drops a stale "2" value when dual mode is now off.
            Registry.CreateKey(Registry.HKLM, LayoutKeyName);
            Registry.CreateValueString(Registry.HKLM, LayoutKeyName, "", _panelFileName);
            // For example file "a.xml" with mode "Basic" gives default value "a.xml" and a value
            // a.xml holding Basic; with dual mode, a value a.xml2 holding Advanced Mode is added.
            Registry.CreateValueString(Registry.HKLM, LayoutKeyName, _panelFileName, _mode);

            if (_dualModeAvailable)
            {
                Registry.CreateValueString(Registry.HKLM, LayoutKeyName, _panelFileName + "2", "Advanced Mode");
            }
            
            string PanelKeyName = @"Software\Spb Software House 2\Spb Mobile Shell\NowScreen\Panels\" + Index.ToString();
            // This key is not deleted here; the editor's Flush removed the Panels tree first, so
            // flags written only when true leave no stale 1 behind, while flushing an entry alone
            // keeps old values.
            Registry.CreateKey(Registry.HKLM, PanelKeyName);
            
            if (_isHomePanel)
            {
                Registry.CreateValueDWORD(Registry.HKLM, PanelKeyName, "Home", 1);
            }

            if (_manageFavsEnabled)
            {
                Registry.CreateValueDWORD(Registry.HKLM, PanelKeyName, "ManageFavs", 1);
            }

            // Written in the colon plus upper-case form that the editor strips on load.
            Registry.CreateValueString(Registry.HKLM, PanelKeyName, "Name", ":" + this.Name.ToUpper());
            Registry.CreateValueString(Registry.HKLM, PanelKeyName, "Text", _displayName);

            this._changed = false;
        }
    }
}
