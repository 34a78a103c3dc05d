/*
 * Integer flags in the bit layout of Android's Gravity class. Horizontal bits fill the low nibble
 * (mask 0x07) and vertical bits the next nibble (mask 0x70), with the axis flags moved there by
 * AXIS_Y_SHIFT of 4. For example, CENTER is CENTER_VERTICAL 0x10 | CENTER_HORIZONTAL 0x01, and
 * START adds the relative-direction bit to LEFT, giving 0x00800003.
 */
using UnityEngine;

public class Gravity 
{
	
	public static int NO_GRAVITY = 0x0000;
	public static int AXIS_SPECIFIED = 0x0001;
	public static int AXIS_PULL_BEFORE = 0x0002;
	public static int AXIS_PULL_AFTER = 0x0004;
	public static int AXIS_CLIP = 0x0008;
	public static int AXIS_X_SHIFT = 0;
	public static int AXIS_Y_SHIFT = 4;
	public static int TOP = 0x30;
	public static int BOTTOM_LEFT = 0x53;
	public static int BOTTOM_RIGHT = 0x55;
	public static int LEFT = 0x03;
	public static int RIGHT = 0x05;
	public static int CENTER_VERTICAL = 0x10;
	public static int FILL_VERTICAL = 0x70;	
	public static int CENTER_HORIZONTAL= 0x01;
	public static int FILL_HORIZONTAL = 0x07;
	public static int CENTER = 0x11;
	public static int FILL = 0x77;
	public static int CLIP_VERTICAL = 0x80;
	public static int CLIP_HORIZONTAL = 0x08;
	public static int RELATIVE_LAYOUT_DIRECTION = 0x00800000;
	public static int HORIZONTAL_GRAVITY_MASK = 0x07;
	public static int VERTICAL_GRAVITY_MASK = 0x70;
	public static int DISPLAY_CLIP_VERTICAL = 0x10000000;
	public static int DISPLAY_CLIP_HORIZONTAL = 0x01000000;
	public static int START = RELATIVE_LAYOUT_DIRECTION | LEFT;
	public static int END = RELATIVE_LAYOUT_DIRECTION | RIGHT;
	public static int RELATIVE_HORIZONTAL_GRAVITY_MASK = START | END;
}
