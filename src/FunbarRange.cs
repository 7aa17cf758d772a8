/*
 * Holds a toolbar's settings as five strings, a caption, a visibility mask and three
 * semicolon-separated menu lists, plus a fixed table of 21 button names, each with a one-character
 * flag that starts as "1". The five-string constructor builds the table and then applies the mask
 * through FunVisibleStr. The converter rebuilds values through that same constructor, both for
 * generated designer code and in CreateInstance. Menu lists are read back as ArrayLists by
 * GetMenuArray and written by SetMenuString, each keyed by one of the letters O, P and Q.
 */
using System;
using System.Collections;
using System.ComponentModel;
using System.ComponentModel.Design.Serialization;
using System.ComponentModel.Design;
using System.Drawing.Design;
using System.Reflection;
using System.Windows.Forms.Design;

namespace ObdaLin.Controls
{
    /// <summary>
    /// 按钮参数
    /// </summary>
    [TypeConverter(typeof(FunbarRangeConverter))]
    [Editor(typeof(FunButtonEdit), typeof(UITypeEditor))]
    public struct FunbarRange
    {
        #region 参数

        /// <summary>
        /// funMenu holds the three fixed menu names and funButtons holds name/flag pairs; both are
        /// arrays, so copies of this struct share them, and setting FunVisibleStr on one copy
        /// changes the flags that every copy returns from GetFunButtons.
        /// </summary>
        private string[] funMenu;

        /// <summary>
        /// 按钮名称及可见性
        /// </summary>
        private string[][] funButtons;

        /// <summary>
        /// 标题
        /// </summary>
        private string _caption;

        /// <summary>
        /// 标题
        /// </summary>
        public string Caption
        {
            get { return _caption; }
            set { _caption = value; }
        }

        /// <summary>
        /// 按钮是否显示
        /// </summary>
        private string _funVisibleStr;

        /// <summary>
        /// 按钮是否显示
        /// </summary>
        public string FunVisibleStr
        {
            get { return _funVisibleStr; }
            set
            {
                _funVisibleStr = value;
                // funButtons is null on a default-constructed struct, which keeps only the string;
                // a null value throws here once the array exists.
                for (int i = 0; funButtons != null && i < funButtons.GetLength(0); i++)
                {
                    // Character i sets the flag of button i: "101" makes HeadInsert "1",
                    // HeadUpdate "0" and HeadDelete "1" and leaves the other 18 flags as they
                    // were; characters past the 21st are ignored.
                    if (_funVisibleStr.Length > i)
                    {
                        funButtons[i][1] = _funVisibleStr.Substring(i, 1);
                    }
                }
            }
        }

        /// <summary>
        /// 其它菜单
        /// </summary>
        private string _menuOtherStr;

        /// <summary>
        /// 其它菜单
        /// </summary>
        public string MenuOther
        {
            get { return _menuOtherStr; }
            set { _menuOtherStr = value; }
        }

        /// <summary>
        /// 打印菜单
        /// </summary>
        private string _menuPrintStr;

        /// <summary>
        /// 打印菜单
        /// </summary>
        public string MenuPrint
        {
            get { return _menuPrintStr; }
            set { _menuPrintStr = value; }
        }

        /// <summary>
        /// 查询菜单
        /// </summary>
        private string _menuQueryStr;

        /// <summary>
        /// 查询菜单
        /// </summary>
        public string MenuQuery
        {
            get { return _menuQueryStr; }
            set { _menuQueryStr = value; }
        }

        #endregion 参数

        /// <summary>
        /// 菜单转数组
        /// </summary>
        /// <param name="menuStr"></param>
        /// <returns></returns>
        private ArrayList GetMenuStr(string menuStr)
        {
            ArrayList menus = new ArrayList();
            // A null string (a default-constructed value) or an unknown menu letter in
            // GetMenuArray yields an empty list.
            string[] strArray = (menuStr ?? "").Split(';');
            for (int i = 0; i < strArray.Length; i++)
            {
                // Empty pieces are dropped, so the trailing ';' that SetMenuString writes adds
                // nothing: "A;B;" gives ["A","B"], and ";;" gives an empty list.
                if (strArray[i].Length > 0)
                {
                    menus.Add(strArray[i]);
                }
            }
            return menus;
        }

        /// <summary>
        /// 取菜单数组
        /// </summary>
        /// <param name="Values"></param>
        /// <returns></returns>
        public ArrayList GetMenuArray(string Values)
        {
            string menuStr = "";
            // The letter match is case-sensitive, so "o" selects no menu.
            switch (Values)
            {
                case "O":
                    menuStr = _menuOtherStr;
                    break;

                case "P":
                    menuStr = _menuPrintStr;
                    break;

                case "Q":
                    menuStr = _menuQueryStr;
                    break;
            }
            return GetMenuStr(menuStr);
        }

        /// <summary>
        /// 设置菜单
        /// </summary>
        /// <param name="Value"></param>
        /// <param name="menuList"></param>
        public void SetMenuString(string Value, ArrayList menuList)
        {
            // Each branch rebuilds its string from scratch, appending every non-empty entry
            // followed by ';', e.g. ["A", "", "B"] becomes "A;B;"; any other letter changes
            // nothing.
            switch (Value)
            {
                case "O":
                    _menuOtherStr = "";
                    for (int i = 0; i < menuList.Count; i++)
                    {
                        // Entries must be strings: another type makes the cast throw, and a null
                        // entry throws at its Length check, leaving the string holding only the
                        // entries before it.
                        string menu = (string)menuList[i];
                        if (menu.Length > 0)
                        {
                            _menuOtherStr += menu + ';';
                        }
                    }
                    break;

                case "P":
                    _menuPrintStr = "";
                    for (int j = 0; j < menuList.Count; j++)
                    {
                        string menu = (string)menuList[j];
                        if (menu.Length > 0)
                        {
                            _menuPrintStr += menu + ';';
                        }
                    }
                    break;

                case "Q":
                    _menuQueryStr = "";
                    for (int k = 0; k < menuList.Count; k++)
                    {
                        string menu = (string)menuList[k];
                        if (menu.Length > 0)
                        {
                            _menuQueryStr += menu + ';';
                        }
                    }
                    break;
            }
        }

        /// <summary>
        /// 其它菜单数组
        /// </summary>
        /// <returns></returns>
        public string[] GetFunMenu()
        {
            // Returns the internal array itself, not a copy, so callers can change it; it is null
            // on a default-constructed value.
            return funMenu;
        }

        /// <summary>
        /// 按钮数组
        /// </summary>
        /// <returns></returns>
        public string[][] GetFunButtons()
        {
            // Callers get the shared table itself and can edit its flags directly.
            return funButtons;
        }

        /// <summary>
        /// 构造方法
        /// </summary>
        /// <param name="caption"></param>
        /// <param name="funVisibleStr"></param>
        /// <param name="menuOtherStr"></param>
        /// <param name="menuPrintStr"></param>
        /// <param name="menuQueryStr"></param>
        public FunbarRange(string caption, string funVisibleStr, string menuOtherStr, string menuPrintStr, string menuQueryStr)
        {
            // Every flag starts at "1" and is then overwritten from funVisibleStr by the setter
            // called at the end, which needs this table to exist already.
            funMenu = new string[] { "OtherMenu", "PrintMenu", "QueryMenu" };
            funButtons = new string[][]
            {
                new string[] { "HeadInsert", "1" },
                new string[] { "HeadUpdate", "1" },
                new string[] { "HeadDelete", "1" },
                new string[] { "BodyInsert", "1" },
                new string[] { "BodyUpdate", "1" },
                new string[] { "BodyDelete", "1" },
                new string[] { "Other", "1" },
                new string[] { "Query", "1" },
                new string[] { "Print", "1" },
                new string[] { "ReInsert", "1" },
                new string[] { "Sure", "1" },
                new string[] { "Failed", "1" },
                new string[] { "MoveFirst", "1" },
                new string[] { "MovePrevious", "1" },
                new string[] { "MoveNext", "1" },
                new string[] { "MoveLast", "1" },
                new string[] { "Save", "1" },
                new string[] { "Undo", "1" },
                new string[] { "Help", "1" },
                new string[] { "Language", "1" },
                new string[] { "Exit", "1" }
            };
            // All fields are set before the FunVisibleStr setter is called, so the setter sees the
            // finished button table; the setter then stores _funVisibleStr a second time.
            _caption = caption;
            _funVisibleStr = funVisibleStr;
            _menuOtherStr = menuOtherStr;
            _menuPrintStr = menuPrintStr;
            _menuQueryStr = menuQueryStr;
            FunVisibleStr = funVisibleStr;
        }
    }

    #region FunbarRangeConverter

    /// <summary>
    /// Converts FunbarRange for the designer, either to an empty display string or to an
    /// InstanceDescriptor so that generated code calls the five-string constructor.
    /// </summary>
    internal class FunbarRangeConverter : TypeConverter
    {
        public override bool CanConvertFrom(ITypeDescriptorContext context, Type sourceType)
        {
            return true;
        }

        public override object ConvertFrom(ITypeDescriptorContext context, System.Globalization.CultureInfo culture, object value)
        {
            if (value is string)
            {
                FunbarRange cp = (FunbarRange)value;

                FunbarRange funBarRange = new FunbarRange(cp.Caption, cp.FunVisibleStr, cp.MenuOther, cp.MenuPrint, cp.MenuQuery);
                return funBarRange;
            }
            // Values that are not strings go to the base TypeConverter.
            return base.ConvertFrom(context, culture, value);
        }

        public override bool CanConvertTo(ITypeDescriptorContext context, Type destinationType)
        {
            return true;
        }

        public override object ConvertTo(ITypeDescriptorContext context, System.Globalization.CultureInfo culture, object value, Type destinationType)
        {
            if (destinationType == typeof(string))
            {
                // Every value shows as an empty string, whatever its contents.
                return "";
            }

            if (destinationType == typeof(InstanceDescriptor))
            {
                FunbarRange funBarRange = (FunbarRange)value;

                // Looks up the public five-string constructor; the argument order below must match
                // its parameters: caption, visibility mask, then the other, print and query menus.
                ConstructorInfo constructorInfo = typeof(FunbarRange).GetConstructor(new Type[] {
                        typeof(string),
                        typeof(string),
                        typeof(string),
                        typeof(string),
                        typeof(string)
                    });
                return new InstanceDescriptor(constructorInfo, new string[] {
                        funBarRange.Caption,
                        funBarRange.FunVisibleStr,
                        funBarRange.MenuOther,
                        funBarRange.MenuPrint,
                        funBarRange.MenuQuery
                    });
            }
            return base.ConvertTo(context, culture, value, destinationType);
        }

        public override bool GetPropertiesSupported(ITypeDescriptorContext context)
        {
            // Returning false means the property grid offers no expandable sub-properties for this
            // value.
            return false;
        }

        public override PropertyDescriptorCollection GetProperties(ITypeDescriptorContext context, object value, Attribute[] attributes)
        {
            // Returns the struct's public properties, filtered by the given attributes.
            PropertyDescriptorCollection oCol = TypeDescriptor.GetProperties(typeof(FunbarRange), attributes);
            return oCol;
        }

        public override object CreateInstance(ITypeDescriptorContext context, IDictionary propertyValues)
        {
            // Reads the five values by property name and rebuilds the value through the
            // constructor, so the button flags are recomputed from FunVisibleStr; an entry of
            // another type makes its cast throw.
            return new FunbarRange(
                (String)propertyValues["Caption"],
                (String)propertyValues["FunVisibleStr"],
                (string)propertyValues["MenuOther"],
                (string)propertyValues["MenuPrint"],
                (string)propertyValues["MenuQuery"]);
        }
    }

    #endregion FunbarRangeConverter
}
