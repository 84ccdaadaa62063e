/*
 * Shared helpers: a level record read from the level order XML, a four-way direction enum with
 * rotation and turning helpers, tile lookup by a physics point query, grid adjacency and a name
 * cleanup for XML.
 */
using UnityEngine;
using System;

public class Utils
{

	public class Level {
		public String Name;
		public String Tip;
		public String File;
		public bool Checkpoint;
	}

	public enum Direction {
		NULL = -1,
		UP = 0,
		RIGHT = 1,
		DOWN = 2,
		LEFT = 3
	};
	static int VALID_DIRECTIONS = 4;

	public static Quaternion GetAnimationRotation(Utils.Direction dir) {
		Vector2 goal = Vector2.up;
		switch (dir) {
		case Utils.Direction.UP:
			goal = Vector2.up;
			break;
		case Utils.Direction.RIGHT:
			goal = Vector2.right;
			break;
		case Utils.Direction.DOWN:
			goal = Vector2.down;
			break;
		case Utils.Direction.LEFT:
			goal = Vector2.left;
			break;
		}
		// Rotates a left-facing vector onto the direction: LEFT gives no rotation, RIGHT a half
		// turn, and NULL falls back to UP.
		return Quaternion.FromToRotation(Vector2.left, goal);
	}

	public static Utils.Direction getDirection(Vector2 start, Vector2 target) {
		Vector2 diff = start - target;
		// Vertical difference wins: going from (0,0) to (1,1) gives UP, and equal points give
		// DOWN.
		if (diff.y < 0) {
			return Utils.Direction.UP;
		}
		if (diff.y > 0) {
			return Utils.Direction.DOWN;
		}
		if (diff.x > 0) {
			return Utils.Direction.LEFT;
		}
		if (diff.x < 0) {
			return Utils.Direction.RIGHT;
		}

		return Utils.Direction.DOWN;

	}

	public static Utils.Direction GetDirection(Tile start, Tile target) {
		return getDirection(new Vector2(start.X, start.Y), new Vector2 (target.X, target.Y));
	}

	public static Direction SpinClockwise(Direction starting) {
		Direction next = starting+1;
		// Turns one step: LEFT (3) gives 4 % 4 = 0, which is UP; NULL also gives UP.
		int res = ((int) next) % VALID_DIRECTIONS;
		return (Direction) res;
	}

	public static Direction SpinCounterclockwise(Direction starting) {
		Direction next = starting-1+VALID_DIRECTIONS;
		// Adding 4 before the modulo keeps the result non-negative: UP (0) gives 3, which is LEFT.
		int res = ((int) next) % VALID_DIRECTIONS;
		return (Direction) res;
	}

	public static Tile GetTileAt(float x, float y) {
		// Returns the tile whose collider covers the point, or null when there is no collider or
		// it has no Tile component.
		Collider2D collider = Physics2D.OverlapPoint(new Vector2(x, y));
		
		if (collider) {
			Tile tile = collider.transform.gameObject.GetComponent<Tile>();
			if (tile != null)
				return tile;
		}
		return null;
	}

	public static bool AreAdjacent(Vector3 p1, Vector3 p2) {
		// Requires a summed x and y distance of exactly 1 and ignores z, so diagonal neighbours
		// are not adjacent and positions must sit exactly on the grid.
		return System.Math.Abs(p1.x - p2.x) + System.Math.Abs(p1.y - p2.y) == 1;
	}

	public static string GetXmlName(string s) {
		// Strips parentheses and spaces: "Wall (1)" becomes "Wall1".
		s = s.Replace("(", string.Empty);
		s = s.Replace(")", string.Empty);
		s = s.Replace(" ", string.Empty);
		return s;
	}
}
