using System;

/// <summary>
/// The book's preferences, which GameSettings holds; nothing reads them.
/// </summary>
[Serializable]
public class BookPreferences
{
}
