// Stand-in for NGUI's UIInput (no registry serves NGUI): the typed value with its limit and validation, onChange and
// onSubmit delegates, focus through UICamera.selectedObject, and the label showing the value or the default text
// (a placeholder's label: its child "Label").
using System.Collections.Generic;
using System.Text;
using UnityEngine;

public class UIInput : MonoBehaviour
{
    public enum InputType { Standard, AutoCorrect, Password }
    public enum Validation { None, Integer, Float, Alphanumeric, Username, Name, Filename }

    public static UIInput current;
    public static UIInput selection;

    public UILabel label;
    public InputType inputType = InputType.Standard;
    public Validation validation = Validation.None;
    public int characterLimit = 0;
    public List<EventDelegate> onSubmit = new List<EventDelegate>();
    public List<EventDelegate> onChange = new List<EventDelegate>();

    protected string mValue = "";
    protected string mDefaultText;
    protected bool mDoInit = true;
    int mSelectionStart = 0;
    int mSelectionEnd = 0;

    // The label's text as the prefab has it is the default text, as NGUI reads it at init.
    protected void Init()
    {
        if (!mDoInit) return;
        mDoInit = false;
        if (label != null && mDefaultText == null) mDefaultText = label.text;
        if (mDefaultText == null) mDefaultText = "";
    }

    public string defaultText
    {
        get { Init(); return mDefaultText; }
        set { Init(); mDefaultText = value; UpdateLabel(); }
    }

    public string value
    {
        get { Init(); return mValue; }
        set
        {
            Init();
            value = Validate(value ?? "");
            if (mValue != value)
            {
                mValue = value;
                mSelectionStart = mSelectionEnd = value.Length;
                UpdateLabel();
                ExecuteOnChange();
            }
        }
    }

    public bool isSelected
    {
        get { return selection == this; }
        set
        {
            if (!value) { if (isSelected) UICamera.selectedObject = null; }
            else UICamera.selectedObject = gameObject;
        }
    }

    public int selectionStart { get { return isSelected ? mSelectionStart : mValue.Length; } set { if (isSelected) mSelectionStart = Mathf.Clamp(value, 0, mValue.Length); } }
    public int selectionEnd { get { return isSelected ? mSelectionEnd : mValue.Length; } set { if (isSelected) mSelectionEnd = Mathf.Clamp(value, 0, mValue.Length); } }

    // The character limit and validation applied to a whole value, character by character, as typing does.
    public string Validate(string val)
    {
        if (string.IsNullOrEmpty(val)) return "";
        StringBuilder sb = new StringBuilder(val.Length);
        foreach (char ch in val)
        {
            char c = Validate(sb.ToString(), sb.Length, ch);
            if (c != 0) sb.Append(c);
            if (characterLimit > 0 && sb.Length >= characterLimit) break;
        }
        return sb.ToString();
    }

    protected char Validate(string text, int pos, char ch)
    {
        switch (validation)
        {
            case Validation.None: return ch;
            case Validation.Integer:
                if (ch >= '0' && ch <= '9') return ch;
                if (ch == '-' && pos == 0 && !text.Contains("-")) return ch;
                return (char)0;
            case Validation.Float:
                if (ch >= '0' && ch <= '9') return ch;
                if (ch == '-' && pos == 0 && !text.Contains("-")) return ch;
                if (ch == '.' && !text.Contains(".")) return ch;
                return (char)0;
            case Validation.Alphanumeric:
                return (ch >= 'A' && ch <= 'Z') || (ch >= 'a' && ch <= 'z') || (ch >= '0' && ch <= '9') ? ch : (char)0;
            case Validation.Username:
                if (ch >= 'A' && ch <= 'Z') return (char)(ch - 'A' + 'a');
                return (ch >= 'a' && ch <= 'z') || (ch >= '0' && ch <= '9') ? ch : (char)0;
            case Validation.Filename:
                return ch == ':' || ch == '/' || ch == '\\' || ch == '<' || ch == '>' || ch == '|' || ch == '^' || ch == '*' || ch == ';' || ch == '"' || ch == '`' || ch == '\t' || ch == '\n' ? (char)0 : ch;
            case Validation.Name:
                char last = text.Length > 0 ? text[text.Length - 1] : ' ';
                if (char.IsLetter(ch)) return last == ' ' ? char.ToUpperInvariant(ch) : char.ToLowerInvariant(ch);
                if (ch == '\'' && !text.Contains("'") && last != ' ') return ch;
                if (ch == ' ' && last != ' ' && last != '\'') return ch;
                return (char)0;
        }
        return ch;
    }

    void OnSelect(bool isSelected)
    {
        if (isSelected) { Init(); selection = this; mSelectionStart = mSelectionEnd = mValue.Length; }
        else if (selection == this) selection = null;
        UpdateLabel();
    }

    public void RemoveFocus() { isSelected = false; }

    // Enter: runs the onSubmit delegates.
    public void Submit()
    {
        if (current == null)
        {
            current = this;
            EventDelegate.Execute(onSubmit);
            current = null;
        }
    }

    protected void ExecuteOnChange()
    {
        if (current == null && EventDelegate.IsValid(onChange))
        {
            current = this;
            EventDelegate.Execute(onChange);
            current = null;
        }
    }

    // A placeholder's input (no prefab sets its label) has the child "Label" that the code looked up, as the prefab's
    // input has; that label's text is then the default text.
    void FindLabel()
    {
        if (label != null || !gameObject.m_placeholder) return;
        Transform t = transform.FindNoMake("Label");
        label = t != null ? t.gameObject.GetComponentNoAdd(typeof(UILabel)) as UILabel : null;
        if (label != null && string.IsNullOrEmpty(mDefaultText)) mDefaultText = label.text;
    }

    // The label shows the value (stars for a password), or the default text when empty and not focused.
    public void UpdateLabel()
    {
        FindLabel();
        if (label == null) return;
        Init();
        if (string.IsNullOrEmpty(mValue) && !isSelected) label.text = mDefaultText;
        else if (inputType == InputType.Password) label.text = new string('*', mValue.Length);
        else label.text = mValue;
    }
}
