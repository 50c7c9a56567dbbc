/*
 * Static absolute-value helpers that forward float and int values to System.Math.Abs.
 */
using System;
using UnityEngine;

public class MyMath : MonoBehaviour
{
    public static float Abs ( float _value )
    {
        return Math.Abs ( _value );
    }

    public static int Abs ( int _value )
    {
        return Math.Abs ( _value );
    }
}
