/*
 * Declares part of the partial CreateDefaultData class, whose public constructor does no work.
 */
using System.Windows.Forms;

#region Import tables

namespace BrewMate
{
    internal partial class CreateDefaultData
    {
        public CreateDefaultData()
        {
        }
    }
}
#endregion
