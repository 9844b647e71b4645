/*
 * A QueenRole subclass whose start and destroy hooks only call the base versions.
 */
using UnityEngine;

public class RoleShow : QueenRole
{
	protected override void SuperStart()
	{
		base.SuperStart ();
	}

	protected override void SuperDestroy()
	{
		base.SuperDestroy ();
	}
}
