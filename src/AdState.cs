/*
 * Holds an ad's name string with its current AdViewState and a visibility flag; the state setter
 * writes only when the value differs.
 */
using System;

public class AdState
{
    private AdViewState m_adState;

    public AdState(string ad)
    {
        _Ad = ad;
    }

    public String _Ad { get; set; }

    public AdViewState _AdState
    {
        get
        {
            return m_adState;
        }
        set
        {
            if (value != m_adState)
            {
                m_adState = value;
            }
        }
    }

    public Boolean _Visible { get; set; }
}
