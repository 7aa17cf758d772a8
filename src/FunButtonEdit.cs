/*
 * Serves as the modal property-grid editor that FunbarRange names in its Editor attribute: a
 * context with an instance gets the Modal style, and EditValue opens a FunProperty dialog through
 * the editor service, returning its Custom value on OK and the incoming value otherwise.
 */
using System;
using System.Drawing.Design;
using System.Windows.Forms.Design;

namespace ObdaLin.Controls
{
    /// <summary>
    /// 编辑按钮
    /// </summary>
    class FunButtonEdit : UITypeEditor
    {
        public FunButtonEdit() { }

        public override UITypeEditorEditStyle GetEditStyle(System.ComponentModel.ITypeDescriptorContext context)
        {
            if (context != null && context.Instance != null)
                return UITypeEditorEditStyle.Modal;

            return base.GetEditStyle(context);
        }

        public override object EditValue(System.ComponentModel.ITypeDescriptorContext context, IServiceProvider provider, object value)
        {
            IWindowsFormsEditorService service = null;
            // Without a context instance, a provider or an editor service, the value is returned
            // unchanged and no dialog is shown.
            if (context != null && context.Instance != null
                && provider != null)
            {
                service = (IWindowsFormsEditorService)provider.GetService(typeof(IWindowsFormsEditorService));
                if (service != null)
                {
                    // The edited object must be a FunButtons; any other instance type makes this
                    // cast throw.
                    ObdaLin.Controls.FunButtons fButton = (ObdaLin.Controls.FunButtons)context.Instance;
                    FunProperty funProperty = new FunProperty(fButton.EditFunButton);
                    if (service.ShowDialog(funProperty) == System.Windows.Forms.DialogResult.OK)
                    {
                        value = funProperty.Custom;
                    }
                    funProperty.Dispose();
                }
            }
            return value;
        }
    }
}
