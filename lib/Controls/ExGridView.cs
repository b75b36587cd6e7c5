/*
 * Adds a page-size box under a GridView. Changing the box posts back with the argument "size", and
 * RaisePostBackEvent hands the typed text to txtFunc instead of the base handler.
 */
using System;
using System.Web.UI;
using System.Web.UI.WebControls;

namespace Controls
{
    /// <summary>
    /// 表格下方带每页条数输入框的 GridView;改动输入框即回发,输入的文字交给 txtFunc
    /// </summary>
    public class ExGridView : GridView
    {
        /// <summary>
        /// Must be set before a size postback; it is called without a null check and receives the
        /// raw, unparsed text.
        /// </summary>
        public Action<string> txtFunc;

        protected override void Render(HtmlTextWriter writer)
        {
            base.Render(writer);
            if (Rows.Count > 0)
            {
                writer.Write("每页 <input type=\"text\" name=\"" + UniqueID + "$size\" value=\"" + PageSize + "\" size=\"3\" onchange=\"" + Page.ClientScript.GetPostBackEventReference(this, "size") + "\" /> 条");
            }
        }

        protected override void RaisePostBackEvent(string eventArgument)
        {
            if (eventArgument == "size")
            {
                txtFunc(Page.Request.Form[UniqueID + "$size"]);
            }
            else
            {
                base.RaisePostBackEvent(eventArgument);
            }
        }
    }
}
