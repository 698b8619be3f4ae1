/*
 * Declares a contract by which an implementer reports its registered base class as a Type.
 */
using System;

public interface IRegisteredComponent
{
	Type GetRegisteredComponentBaseClassType();
}
