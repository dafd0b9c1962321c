/*
 * Mirrors Unity log output into an on-screen GUIText as a rolling list capped at log_max_ entries.
 * Log receives engine messages while the component is enabled, and setLogMessage adds plain caller
 * lines to the same list. Each call rebuilds the whole displayed string, putting a newline before
 * every entry.
 */
using UnityEngine;
using System.Collections.Generic;



public class DebugLogMessage : MonoBehaviour 
{
    [SerializeField] private GUIText log_;
    [SerializeField] private int     log_max_ = 40;

    private List< string > log_list_ = new List<string>();


    public DebugLogMessage(){}

    public void setLogMessage(string in_message)
    {
        // Drops the oldest entry once the cap is reached, so with log_max_ at 40 the list holds 40
        // after the Add.
        if(log_max_ <= log_list_.Count)
        {
            log_list_.RemoveAt(0);
        }

        log_list_.Add(in_message);
        string message = string.Empty;
        foreach(string var in log_list_)
        {
            message = message + "\n" + var;
        }

        log_.text = message;
    }

    private void OnEnable()
    {
        Application.RegisterLogCallback(new Application.LogCallback(Log));
    }

    private void OnDisable()
    {
        // Unregistering here stops the engine calling back into this component while it is
        // disabled.
        Application.RegisterLogCallback(null);
    }

    private void Log( string in_log, string in_stack, LogType in_type)
    {
        if(log_max_ <= log_list_.Count)
        {
            log_list_.RemoveAt(0);
        }

        // The stack trace is kept with each message, so one entry can cover several display lines.
        string message = in_log + "\n" + in_stack;

        // Colour tags are added only when the GUIText renders rich text; otherwise they would show
        // as literal characters.
        if(log_.richText)
        {
            switch(in_type)
            {
                case LogType.Log: break;
                case LogType.Warning: message = "<color=yellow>" + message + "</color>"; break;
                case LogType.Error:
                case LogType.Assert:
                case LogType.Exception: message = "<color=red>" + message + "</color>"; break;
            }
        }

        log_list_.Add(message);
        string message_log = string.Empty;
        foreach(string var in log_list_)
        {
            message_log = message_log + "\n" + var;
        }

        log_.text = message_log;
    }

    private void Update()
    {
        if(Input.GetKeyDown(KeyCode.A))
        {
        }

        if(Input.GetKeyDown(KeyCode.B))
        {
        }
    }
}
