/*
 * Casts an object to T, turning any failure of the cast into an Exception that names T.
 */
using System;
public static class ObjectHelper
{
    public static T TransformToType<T>(this object obj)
    {
        try
        {
            return (T)obj;
        }
        catch
        {
            throw new Exception("Error al castear object al tipo: " + typeof(T));
        }
    }
}
