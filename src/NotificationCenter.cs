/*
 * A singleton created on first use maps each notification name to its observer components. Posting
 * calls SendMessage with that same name, so an observer needs a method named after the
 * notification.
 */
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Named notifications: PostNotification sends the name as a message to every observer of it.
/// </summary>
public class NotificationCenter
{
    static NotificationCenter _instance;
    public static NotificationCenter Instance
    {
        get
        {
            if (_instance == null)
            {
                _instance = new NotificationCenter();
            }
            return _instance;
        }
    }

    Dictionary<string, List<Component>> observers_ = new Dictionary<string, List<Component>>();

    public void AddObserver(Component observer, string name)
    {
        if (!observers_.ContainsKey(name))
        {
            observers_[name] = new List<Component>();
        }
        // Repeat registrations are ignored, so one post reaches an observer once.
        if (!observers_[name].Contains(observer))
        {
            observers_[name].Add(observer);
        }
    }

    public void RemoveObserver(Component observer, string name)
    {
        if (observers_.ContainsKey(name))
        {
            observers_[name].Remove(observer);
        }
    }

    public void PostNotification(Component sender, string name)
    {
        if (!observers_.ContainsKey(name))
        {
            return;
        }
        // Iterating over a copy lets handlers add or remove observers during the post.
        foreach (Component observer in observers_[name].ToArray())
        {
            // Destroyed components compare equal to null in Unity and are skipped, though they
            // stay in the list.
            if (observer != null)
            {
                // SendMessage runs the method on every script of the observer's GameObject and
                // logs an error when none has it.
                observer.SendMessage(name);
            }
        }
    }
}
