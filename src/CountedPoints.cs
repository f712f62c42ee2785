// Gemeinsame Punktezahl aller Objekte: ObjectZugehoerigkeit zählt sie, PointsTextatRuntime zeigt sie.
public static class CountedPoints {
	public static int Points;
}
