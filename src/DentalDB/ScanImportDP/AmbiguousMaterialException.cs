/*
 * Thrown when tooth materials stay open: no user can be asked, the dialog is cancelled, or nothing
 * fits.
 */
using System;
namespace DentalDB.ScanImportDP;
public class AmbiguousMaterialException : Exception
{
    public AmbiguousMaterialException()
    {
    }
    
    public AmbiguousMaterialException(string message)
        : base(message)
    {
    }
    
    public AmbiguousMaterialException(string message, Exception inner)
        : base(message, inner)
    {
    }
}
