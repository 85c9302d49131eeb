/*
 * A delete button with a confirmation popup. The template must supply three named buttons and a
 * PopupEx. OnApplyTemplate looks them up and wires only the popup's visibility: the image button
 * toggles it, while the confirm and cancel buttons both close it. The prompt Text, the delete
 * command and its parameter, and the enable flag are dependency properties for the template to
 * bind. Their effect is therefore decided by the template's bindings, not by the click handlers
 * here.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using ControlzEx;

namespace Welvidex.Opentree.Desktop.Common
{
  [TemplatePart(Name = CancelButtonName, Type = typeof(Button))]
  [TemplatePart(Name = DeleteButtonName, Type = typeof(Button))]
  [TemplatePart(Name = DeleteImageButtonName, Type = typeof(Button))]
  [TemplatePart(Name = PopupExName, Type = typeof(PopupEx))]
  public class DeleteControl : UserControl
  {
    private const string CancelButtonName = "_cancelBtn";
    private const string DeleteButtonName = "_deleteBtn";
    private const string DeleteImageButtonName = "_deleteImageBtn";
    private const string PopupExName = "_popup";

    private Button _cancelBtn;
    private Button _deleteBtn;
    private Button _deleteImageBtn;
    private PopupEx _popup;

    /// <summary>
    /// This default prompt shows whenever Text is not set on the instance or through a style.
    /// </summary>
    public static readonly DependencyProperty TextProperty =
        DependencyProperty.RegisterAttached("Text", typeof(string), typeof(DeleteControl), new FrameworkPropertyMetadata("Are You sure you want to delete this ?"));

    public string Text
    {
      get => (string)this.GetValue(TextProperty);
      set => this.SetValue(TextProperty, value);
    }

    public static readonly DependencyProperty DeleteCommandProperty =
        DependencyProperty.Register("DeleteCommand", typeof(RelayCommand), typeof(DeleteControl), new FrameworkPropertyMetadata(null));

    public RelayCommand DeleteCommand
    {
      get => (RelayCommand)this.GetValue(DeleteCommandProperty);
      set => this.SetValue(DeleteCommandProperty, value);
    }

    /// <summary>
    /// Despite its name, this holds the parameter value that accompanies DeleteCommand, not a
    /// second command.
    /// </summary>
    public static readonly DependencyProperty DeleteParameterCommandProperty =
        DependencyProperty.Register("DeleteParameterCommand", typeof(object), typeof(DeleteControl), new FrameworkPropertyMetadata(null));

    public object DeleteParameterCommand
    {
      get => this.GetValue(DeleteParameterCommandProperty);
      set => this.SetValue(DeleteParameterCommandProperty, value);
    }

    public static readonly DependencyProperty DeleteButtonEnableProperty =
        DependencyProperty.Register("DeleteButtonEnable", typeof(bool), typeof(DeleteControl), new FrameworkPropertyMetadata(true));


    public bool DeleteButtonEnable
    {
      get => (bool)this.GetValue(DeleteButtonEnableProperty);
      set => this.SetValue(DeleteButtonEnableProperty, value);
    }


    static DeleteControl()
    {
      DefaultStyleKeyProperty.OverrideMetadata(typeof(DeleteControl), new FrameworkPropertyMetadata(typeof(DeleteControl), FrameworkPropertyMetadataOptions.Inherits));
    }

    public DeleteControl()
    {
      this.DefaultStyleKey = typeof(DeleteControl);
    }

    /// <summary>
    /// All four parts must be present with the declared types. A wrong type fails the cast, and a
    /// missing part leaves its field null, so the subscriptions below throw.
    /// </summary>
    public override void OnApplyTemplate()
    {
      _cancelBtn = (Button)this.Template.FindName(CancelButtonName, this);
      _deleteBtn = (Button)this.Template.FindName(DeleteButtonName, this);
      _deleteImageBtn = (Button)this.Template.FindName(DeleteImageButtonName, this);
      _popup = (PopupEx)this.Template.FindName(PopupExName, this);

      // Confirming closes the popup. The image button toggles it, so a second click on the image
      // dismisses the prompt just as cancel does.
      _deleteBtn.Click += (s, e) => { _popup.IsOpen = false; };
      _deleteImageBtn.Click += (s, e) => { _popup.IsOpen = !_popup.IsOpen; };
      _cancelBtn.Click += (s, e) => { _popup.IsOpen = false; };

    }
  }
}
