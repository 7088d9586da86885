// Stand-in for the IxneLix payment SDK: billing is off, nothing is ever paid.
public static class IxneLix_SDK
{
    public static bool isPayUsed = false;
}
