/*
 * Looks up the GAFBakedMovieClip on first access and caches it; while none is found, every access
 * searches again.
 */
using GAF.Core;

public partial class GAFMovieBRUtil {

	GAFBakedMovieClip movieClip {
		get {
			if (_movieClip == null)
				_movieClip = GetComponent<GAFBakedMovieClip>();
			return _movieClip;
		}
	}
}
