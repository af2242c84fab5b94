/*
 * Read-only key and untyped object value, set once in the constructor, that indicators receive
 * through ConsumeMessage.
 */
using UnityEngine;

public class IndicatorMessage
{
    private string key;
    private object messageValue;

    public IndicatorMessage(string messageKey, object value)
    {
        key = messageKey;
        messageValue = value;
    }

    public string Key { get { return key; } }
    public object Value { get { return messageValue; } }


}
