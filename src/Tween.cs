/*
 * Easing curves map normalized time t in [0,1] to progress, most starting at 0 and ending at 1.
 * The Apply overloads clamp elapsed time over duration into that range, ease it, and scale it onto
 * a start value and a change. Callers pick a curve by passing a method group as Function. Some
 * curves, such as Back and Elastic, leave the 0 to 1 range partway through.
 */
using UnityEngine;

public static class Tween
{
	public delegate float Function( float t );

	public static float Linear( float t )
	{
		return t;
	}

	public static float QuadEaseIn( float t )
	{
		return t*t;
	}

	public static float QuadEaseOut( float t )
	{
		// Equal to 2t - t², so the slope falls from 2 at t=0 to 0 at t=1.
		return -( t * (t-2) );
	}

	public static float QuadEaseInOut( float t )
	{
		// Both halves give 0.5 at t=0.5, and the second half reaches 1 at t=1.
		if( t < 0.5f ) 
			return 2.0f*t*t;
		else
			return (-2.0f*t*t) + (4.0f*t) - 1.0f;
	}

	public static float CubeEaseIn( float t )
	{
		float ttt = t*t*t;
		return ttt;
	}

	public static float CubeEaseOut( float t )
	{
		// Shifting t down by one makes this (t-1)³+1, which starts at 0 and ends at 1.
		t--; 
		float ttt = (t*t*t+1);
		return ttt;
	}

	public static float CubeEaseInOut( float t )
	{
		float s;
		if( t < 0.5f )
		{
			s = t * t * t;
			return 4.0f * s;
		}
		else
		{
			t = 2.0f*t - 2.0f;
			s = t * t * t;
			return 0.5f * s + 1.0f;
		}
	}

	public static float QuarEaseIn( float t )
	{
		return t*t*t*t;
	}

	public static float QuarEaseOut( float t )
	{
		t--;
		float ttttt = 1- (t*t*t*t);
		return ttttt;
	}

	public static float QuarEaseInOut( float t )
	{
		if( t < 0.5f ) 
			return 8* ( t*t*t*t);
		else
			t--;
			// The if branch has already returned, so this runs only after the decrement, giving 1
			// - 8(t-1)⁴; at t=0.5 both halves give 0.5.
			return (-8.0f* ( t*t*t*t)) + 1;
	}

	public static float QuinEaseIn( float t )
	{
		return t*t*t*t*t;
	}

	public static float QuinEaseOut( float t )
	{
		t--;
		return t*t*t*t*t +1;
	}

	public static float QuinEaseInOut( float t )
	{
		if( t < 0.5f )
			return 16.0f*t*t*t*t*t;
		else
		{
			t = 2*t - 2;
			return 0.5f*t*t*t*t*t+1;
		}
	}

	public static float SinEaseIn( float t )
	{
		// A shifted sine: t=0 gives sin(-π/2)+1 = 0 and t=1 gives 1.
		return Mathf.Sin( (t-1) * 0.5f * (Mathf.PI) ) +1;
	}

	public static float SineEaseOut( float t )
	{
		return Mathf.Sin( t * 0.5f * Mathf.PI );
	}

	public static float SineEaseInOut( float t )
	{
		return 0.5f*(1-Mathf.Cos(t*Mathf.PI));
	}

	public static float CircularEaseIn( float t )
	{
		return 1-Mathf.Sqrt(1-(t*t));
	}

	public static float CircEaseOut( float t )
	{
		return Mathf.Sqrt((2-t)*t);
	}

	public static float CircEaseInOut( float t )
	{
		if( t < 0.5f )
			return 0.5f*(1-Mathf.Sqrt(1-4*(t*t)));
		else
			return 0.5f*(Mathf.Sqrt(-(2*t-3)*(2*t-1))+1);
	}


	public static float ExpEaseIn( float t )
	{
		// Returns exactly 0 at t=0, since 2^(10(t-1)) would otherwise give 2^-10 there.
		return (t==0.0f) ? t : Mathf.Pow(2, 10 * (t - 1) );
	}

	public static float ExpEaseOut( float t )
	{
		return ( t==1.0f ) ? t : 1-Mathf.Pow(2, -10 * t);
	}

	public static float ExpEaseInOut( float t )
	{
		if( t==0.0f || t== 1.0f ) return t;

		if( t< 0.5f )
			return 0.5f*Mathf.Pow(2, ( 20*t)-10 );
		else
			return -0.5f*Mathf.Pow(2, (-20*t)+10 ) +1;
	}

	public static float ElasticEaseIn( float t )
	{
		// A sine oscillation under an exponential envelope; at t=1 the sine term is sin(13π/2) =
		// 1, so the curve ends at 1.
		return Mathf.Sin(13*(Mathf.PI/2)*t)*Mathf.Pow(2, 10 * (t - 1) );
	}

	public static float ElasticEaseOut( float t )
	{
		return Mathf.Sin(-13*(Mathf.PI/2)*(t+1))*Mathf.Pow(2, -10 * t) + 1;
	}

	public static float ElasticEaseInOut( float t )
	{
		if( t < 0.5f )
			return 0.5f*Mathf.Sin(13*(Mathf.PI/2)*(2*t))*Mathf.Pow(2, 10 * ( (2*t) -1 ) );
		else
			return 0.5f*( Mathf.Sin(-13*(Mathf.PI/2) * ((2*t-1)+1) )* Mathf.Pow(2, -10 * (2*t-1) ) + 2);
	}

	public static float BackEaseIn( float t )
	{
		// Dips below zero before rising; for example t=0.5 gives 0.125 - 0.5 = -0.375.
		return t*t*t-t * Mathf.Sin( t*Mathf.PI );
	}

	public static float BackEaseOut( float t )
	{
		float f = (1 - t);
		return 1 - (f * f * f - f * Mathf.Sin( f * Mathf.PI ));
	}

	public static float BackEaseInOut( float t )
	{
		if ( t < 0.5f )
		{
			t *= 2;
			return 0.5f * (t * t * t - t * Mathf.Sin( t * Mathf.PI ));
		}
		else
		{
			float f = (1 - (2*t - 1));

			return 0.5f*(1-(f*f*f-f*Mathf.Sin(f*Mathf.PI)))+0.5f;
		}
	}

	public static float BounceEaseIn( float t )
	{
		return 1 - BounceEaseOut( 1 - t );
	}

	public static float BounceEaseOut( float t )
	{
		// Four parabolic arcs split at 4/11, 8/11 and 0.9; the last arc gives 10.8 - 20.52 + 10.72
		// = 1 at t=1.
		if ( t < 4/11.0f )
			return (121 * t * t)/16.0f;
		else if ( t < 8/11.0f )
			return (363/40.0f * t * t) - (99/10.0f * t) + 17/5.0f;
		else if ( t < 0.9f )
			return (4356/361.0f * t * t) - (35442/1805.0f * t) + 16061/1805.0f;
		else
			return (54/5.0f * t * t) - (513/25.0f * t) + 268/25.0f;
	}

	public static float BounceEaseInOut( float t )
	{
		if ( t < 0.5f )
			return 0.5f * BounceEaseIn( t*2 );
		else
			return 0.5f * BounceEaseOut( t * 2 - 1 ) + 0.5f;
	}

	public static float BackInCubic( float t )
	{
		float t2 = t*t;
		float t3 = t2*t;
		// Dips to -0.25 at t=0.5 and reaches 1 at t=1.
		return 4*t3 + -3*t2;
	}

	public static float OutBackQuartic( float t )
	{
		float t2 = t*t;
		float t3 = t2*t;
		// The coefficients sum to 1 and there is no constant term, so the curve runs from 0 at t=0
		// to 1 at t=1.
		return 0.1575f*t3 * t2 + -10.5f*t2*t2 + 20.79f*t3 + -19.295f*t2 + 9.8475f* t;
	}

	public static float OutBackCubic( float t )
	{
		float t2 = t*t;
		float t3 = t2*t;
		// These coefficients also sum to 1, so the curve runs from 0 to 1.
		return 5.105f*t3 * t2 + -15.315f*t2*t2 + 19.315f*t3 + -14.105f*t2 + 6.0f* t;
	}

	public static float OutQuintic( float t )
	{
		float t2 = t*t;
		float t3 = t2*t;

		return 9.15f*t3 * t2 + -24.9475f*t2*t2 + 28.295f*t3 + -19.095f*t2 + 7.5975f* t;
	}

	// Apply functions

	public static float Apply( Function f, float t, float b, float c, float d )
	{
		// b is the start value, c the change and d the duration. For example, Linear with t=1,
		// d=2, b=10 and c=20 gives 10 + 20 * 0.5 = 20, and any t past d stays at 30.
		return b + c * f( Mathf.Clamp01( t / d) );
	}

	public static float Apply( float k, float b, float c )
	{
		return b + c * k;
	}

	public static Vector2 Apply( Function f, float t, Vector2 b, Vector2 c, float d )
	{
		return b + c * f( Mathf.Clamp01( t / d) );
	}

	public static Vector3 Apply( Function f, float t, Vector3 b, Vector3 c, float d )
	{
		return b + c * f( Mathf.Clamp01( t / d) );
	}

	public static Vector4 Apply( Function f, float t, Vector4 b, Vector4 c, float d )
	{
		return b + c * f( Mathf.Clamp01( t / d) );
	}
}
