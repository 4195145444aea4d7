/*
 * Data-less marker attribute that may be placed on properties and fields.
 */
using System;
namespace peldador.MedievalToyWars.Attributes
{
    
    [AttributeUsage(AttributeTargets.Property | AttributeTargets.Field)]
    public class HatAliasAttribute : Attribute
    {
		 
    }
}
