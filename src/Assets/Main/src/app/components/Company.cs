namespace Assets.Main.src.app.components
{
    public enum Company
    {
        // used if selected Buil Taget platform for deployment is NOT android or iphone
        NotSpecified,

        NordeDor,
        GalmeBex

    }

}
