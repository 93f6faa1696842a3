/*
 * Exposes haptic feedback through three Play methods that cast their enum to int and call a
 * private helper only when _HapticIsSupport is true. As written, that check returns false and
 * every helper body is empty, so each call does nothing.
 */
using UnityEngine;

public static class HapticFeedback
{
    /// <summary>
    /// Cast values follow declaration order: Light 0, Midium 1, Heavy 2.
    /// </summary>
    public enum ImpactFeedback
    {
        Light,
        Midium,
        Heavy,
    };

    public enum NotificationFeedback
    {
        Success,
        Warning,
        Error,
    }

    private static void _HapticSelection()
    {
    }

    private static void _HapticImpact(int style)
    {
    }

    private static void _HapticNotification(int type)
    {
    }

    private static bool _HapticIsSupport()
    {
        return false;
    }

    public static void PlaytHapticImpact(ImpactFeedback type)
    {
        if (_HapticIsSupport())
        {
            _HapticImpact((int)type);
        }
    }

    public static void PlayNotification(NotificationFeedback notification)
    {
        if (_HapticIsSupport())
        {
            _HapticNotification((int)notification);
        }
    }

    public static void PlaySelection()
    {
        if (_HapticIsSupport())
        {
            _HapticSelection();
        }
    }
}
