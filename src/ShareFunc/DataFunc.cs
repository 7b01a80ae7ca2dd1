/*
 * Copies values between web controls and models or search dictionaries: a control's ID minus its
 * first prefix characters names the key or property. Fields walks the control tree and yields text
 * boxes, lists and hidden fields, while GetText and SetText treat each of these as one string. The
 * public methods build on these three helpers.
 */
using System;
using System.Collections.Generic;
using System.Web.UI;
using System.Web.UI.WebControls;
using ToolsFun;

namespace ShareFunc
{
    /// <summary>
    /// 控制項與欄位對應：欄位名稱為控制項 ID 去掉前 prefix 個字元（txt/ddl/hdf = 3）
    /// </summary>
    public static class DataFunc
    {
        public static void SetSearchValue(Dictionary<string, string> dict, Control panel, string defYear)
        {
            // Example: txtplnTrlAppName is stored under plnTrlAppName, and nested controls are
            // included.
            foreach (Control c in Fields(panel.Controls, 3))
                dict[c.ID.Substring(3)] = GetText(c);
            // Written after the loop, so it overrides any control that maps to acmYear.
            dict["acmYear"] = defYear;
        }

        public static void SetSearchCtrls(ControlCollection ctrls, Dictionary<string, string> dict, int prefix)
        {
            // Controls whose key is absent keep their current value.
            foreach (Control c in Fields(ctrls, prefix))
                if (dict.TryGetValue(c.ID.Substring(prefix), out string text))
                    SetText(c, text);
        }

        /// <summary>
        /// 文字框設為 text、隱藏欄位設為 value、下拉選單回到第 listIndex 項
        /// </summary>
        public static void ClearCtrlsData(ControlCollection ctrls, int listIndex, string text, string value)
        {
            foreach (Control c in Fields(ctrls, 0))
            {
                if (c is ListControl list)
                    list.SelectedIndex = listIndex;
                else
                    SetText(c, c is HiddenField ? value : text);
            }
        }

        public static void SetReadOnly(ControlCollection ctrls, bool readOnly)
        {
            foreach (Control c in Fields(ctrls, 0))
            {
                // Lists have no ReadOnly, so they are disabled instead, and browsers then do not
                // post them.
                if (c is TextBox box)
                    box.ReadOnly = readOnly;
                else if (c is ListControl list)
                    list.Enabled = !readOnly;
            }
        }

        /// <summary>
        /// 模型的值寫入控制項（日期為 yyyy/MM/dd，null 為空白；skipNull 時 null 不覆蓋）
        /// </summary>
        public static void SetControls(ControlCollection ctrls, object model, int prefix, bool skipNull)
        {
            foreach (Control c in Fields(ctrls, prefix))
            {
                // Exact, case-sensitive property lookup; controls without a matching property are
                // skipped.
                var p = model.GetType().GetProperty(c.ID.Substring(prefix));
                if (p == null)
                    continue;
                object value = p.GetValue(model);
                // With skipNull, a null property leaves the control untouched; otherwise the
                // control is blanked, since Convert.ToString(null) returns an empty string.
                if (value != null || !skipNull)
                    SetText(c, value is DateTime date ? date.ToString("yyyy/MM/dd") : Convert.ToString(value));
            }
        }

        /// <summary>
        /// 控制項的值依屬性型別轉換後寫回模型，空白或無法轉換為 null
        /// </summary>
        public static void SetModel(object model, ControlCollection ctrls, int prefix)
        {
            foreach (Control c in Fields(ctrls, prefix))
            {
                var p = model.GetType().GetProperty(c.ID.Substring(prefix));
                if (p == null)
                    continue;
                // Unwraps Nullable so that "3" converts to short for a short? property.
                Type type = Nullable.GetUnderlyingType(p.PropertyType) ?? p.PropertyType;
                string text = GetText(c).Trim();
                object value = null;
                try
                {
                    // Dates use DBConvert.ToDate, which gives null on bad text; otherwise "abc"
                    // for an int (FormatException) or "70000" for a short (OverflowException) also
                    // end as null.
                    if (text != "")
                        value = type == typeof(DateTime) ? DBConvert.ToDate(text) : Convert.ChangeType(text, type);
                }
                catch (Exception ex) when (ex is FormatException || ex is OverflowException) { }
                // Null is assigned only to reference types and Nullable properties; a blank or bad
                // value for a plain short such as acmYear keeps the model's existing value.
                if (value != null || !p.PropertyType.IsValueType || type != p.PropertyType)
                    p.SetValue(model, value);
            }
        }

        private static IEnumerable<Control> Fields(ControlCollection ctrls, int prefix)
        {
            foreach (Control c in ctrls)
            {
                // An ID longer than prefix keeps Substring(prefix) non-empty; children are
                // searched even under a yielded control.
                if ((c is TextBox || c is ListControl || c is HiddenField) && c.ID != null && c.ID.Length > prefix)
                    yield return c;
                foreach (Control child in Fields(c.Controls, prefix))
                    yield return child;
            }
        }

        private static string GetText(Control c)
        {
            return c is HiddenField hidden ? hidden.Value : c is ListControl list ? list.SelectedValue : ((TextBox)c).Text;
        }

        private static void SetText(Control c, string text)
        {
            if (c is HiddenField hidden)
                hidden.Value = text;
            else if (c is ListControl list)
            {
                // Unknown values leave the current selection, since assigning one to SelectedValue
                // can throw.
                if (list.Items.FindByValue(text) != null)
                    list.SelectedValue = text;
            }
            else
                ((TextBox)c).Text = text;
        }
    }
}
