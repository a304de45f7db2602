/*
 * Animates multi-frame images drawn by UI elements, building per-image bookkeeping on top of
 * System.Drawing.ImageAnimator. AnimateImage and AnimateImageBackground record which element shows
 * which image in two element maps, create an AnimationInfo per image and register one
 * frame-changed handler with ImageAnimator. That handler posts each tick back to the
 * SynchronizationContext captured when it was created. OnFrameChanged then advances the tracked
 * frame, invalidates every mapped element and raises ImageFrameChanged. Suspend and resume keep an
 * image's AnimationInfo while paused and use reflection on ImageAnimator's non-public per-image
 * record to read and set its frame.
 */
namespace Infragistics.Win
{
    using System;
    using System.Collections;
    using System.Collections.Generic;
    using System.ComponentModel;
    using System.Drawing;
    using System.Linq;
    using System.Reflection;
    using System.Threading;
    using System.Windows.Forms;

    /// <summary>
    ///		Provides methods for animating images that are bound to <see cref="UIElement"/> instances.
    /// </summary>
    public static class AnimatedImageManager
    {
        /// <summary>
        /// Maps each element to the foreground image it is animating, so each element has at most
        /// one such image. Being thread-static, it starts null on every thread and is created on
        /// the first AnimateImage call there.
        /// </summary>
        [ThreadStatic]
        private static Dictionary<UIElement, Image> elementToImageMap;

        /// <summary>
        /// Same as the foreground map but for background images. It is kept separate so one element
        /// can animate a foreground and a background image at the same time.
        /// </summary>
        [ThreadStatic]
        private static Dictionary<UIElement, Image> elementToImageBackgroundMap;

        /// <summary>
        /// Holds one AnimationInfo per tracked image. StopAnimation removes entries that are not
        /// suspended, so an entry outlives its elements only while it is suspended. Code that must
        /// not create the dictionary reads this field directly instead of the property.
        /// </summary>
        [ThreadStatic]
        private static Dictionary<Image, AnimationInfo> animationInfoDictionary;

        /// <summary>
        /// Defaults to false on each thread, so animation is enabled until Enabled is set to false.
        /// </summary>
        [ThreadStatic]
        private static bool disabled;

        /// <summary>
        /// Cached so the same delegate instance goes to both ImageAnimator.Animate and
        /// ImageAnimator.StopAnimate, which lets StopAnimate match the earlier registration.
        /// </summary>
        [ThreadStatic]
        private static EventHandler frameChangedHandler;

        /// <summary>
        /// Created by the first subscriber to AnimationResumed and invoked when animation is
        /// re-enabled or resumed.
        /// </summary>
        [ThreadStatic]
        private static WeakReferenceMulticastDelegate<EventArgs> animationResumedDelegate;

        /// <summary>
        /// Subscribers to ImageFrameChanged, combined with Delegate.Combine. Because the field is
        /// thread-static, each thread has its own subscriber list.
        /// </summary>
        [ThreadStatic]
        private static EventHandler<ImageFrameChangedEventArgs> imageFrameChangedDelegate;

        /// <summary>
        /// Lazily creates the dictionary on first read, so lookups through this property never see
        /// null.
        /// </summary>
        private static Dictionary<Image, AnimationInfo> AnimationInfoDictionary
        {
            get
            {
                if (AnimatedImageManager.animationInfoDictionary == null)
                {
                    AnimatedImageManager.animationInfoDictionary = new Dictionary<Image, AnimationInfo>();
                }

                return AnimatedImageManager.animationInfoDictionary;
            }
        }

        /// <summary>
		/// Gets or sets a value indicating whether animated images are enabled or disabled.
		/// </summary>
		public static bool Enabled
        {
			get
			{
				return !AnimatedImageManager.disabled;
			}
			// Setting false stops every tracked image and clears the element maps. Setting true
			// restarts nothing by itself; it only raises AnimationResumed so listeners can
			// repaint, which then calls AnimateImage again.
			set
			{
				disabled = !value;

				if (disabled)
				{
					// The list is a copy of the dictionary keys, so StopAnimation can remove
					// entries while this loop runs. The element maps are cleared only when at
					// least one image was tracked.
					IList<Image> images = GetImagesInternal();
                    if (images != null)
                    {
                        foreach (Image image in images)
                        {
                            AnimatedImageManager.StopAnimation(image);

                            if (AnimatedImageManager.elementToImageMap != null)
                            {
                                AnimatedImageManager.elementToImageMap.Clear();
                            }

                            if (AnimatedImageManager.elementToImageBackgroundMap != null)
                            {
                                AnimatedImageManager.elementToImageBackgroundMap.Clear();
                            }
                        }
                    }
				}
				else
				{
					AnimatedImageManager.NotifyAnimationResumed();
				}
			}
        }

        /// <summary>
        /// Shared body of both Animate methods. It releases any other image the element held,
        /// checks that the image can animate in a live, non-design control, then maps the element.
        /// It registers with ImageAnimator only for an image's first element or when
        /// ImageAnimator's record for the image is no longer found. A repeated call for an element
        /// that is already mapped to the same live image just advances the frame.
        /// </summary>
        private static void AnimateHelper(Image image, UIElement owningElement, bool isBackgroundImage)
        {
            if (AnimatedImageManager.disabled)
            {
                return;
            }

            // if we're animating an image that is mapped to a different element, remove the mapping first.
            AnimatedImageManager.UnhookHelper(image, owningElement, isBackgroundImage);

            // if we can't animate this image, we're done.
            if (AnimatedImageManager.CanAnimate(image) == false)
            {
                return;
            }

            // A design-time control gets no animation, and neither does an element with no
            // control. In either case no AnimationInfo is created.
            Control context = owningElement.Control;

            // if there is no control or it is in design mode, we're done.
            if (context == null || (context.Site != null && context.Site.DesignMode))
            {
                return;
            }

            // The AnimationInfo is created here if needed. From this point every path either maps
            // the element or updates frames.
            AnimationInfo animationInfo = AnimatedImageManager.GetAnimationInfo(image, true);
            Dictionary<UIElement, Image> map;

            if (isBackgroundImage)
            {
                if (AnimatedImageManager.elementToImageBackgroundMap == null)
                {
                    AnimatedImageManager.elementToImageBackgroundMap = new Dictionary<UIElement, Image>();
                }

                map = AnimatedImageManager.elementToImageBackgroundMap;
            }
            else
            {
                if (AnimatedImageManager.elementToImageMap == null)
                {
                    AnimatedImageManager.elementToImageMap = new Dictionary<UIElement, Image>();
                }

                map = AnimatedImageManager.elementToImageMap;
            }

            // This is false until VerifyInitialized has found ImageAnimator's record for the
            // image, and false again once that weakly held record is collected.
            bool infoTargetAlive = animationInfo.IsTargetAlive;

            // if it's an update operation, defer to image animator
            if (map.ContainsKey(owningElement) && infoTargetAlive)
            {
                ImageAnimator.UpdateFrames(image);
                return;
            }

            map[owningElement] = image;

			// if we're currently called back by image animator and we're mapping a new element
            // then we will get repainted through this mechanism. 
            bool isAnimating = animationInfo.HasMappedElements() == false || infoTargetAlive == false;

            // map it
            animationInfo.MapElement(owningElement, isBackgroundImage);

			// and animate
            if (isAnimating)
            {
                // Animate must run first, because VerifyInitialized searches ImageAnimator's
                // internal list for the record that Animate creates.
                ImageAnimator.Animate(image, AnimatedImageManager.FrameChangedHandler);
                animationInfo.VerifyInitialized(image);
            }
        }

        /// <summary>
        /// Begins animating an image.
        /// </summary>
        /// <param name="image">The <see cref="Image"/> to animate.</param>
        /// <param name="owningElement">The <see cref="UIElement"/> to which the animating image is currently bound.</param>
        /// <remarks>
        ///		<para class="body">
        ///		This is an no-op if the image cannot be animated.
        ///		</para>
		///	</remarks>
		[EditorBrowsable(EditorBrowsableState.Never)]
        public static void AnimateImage(Image image, UIElement owningElement)
        {
            AnimatedImageManager.AnimateHelper(image, owningElement, false);
        }

        /// <summary>
        /// Begins animating an image.
        /// </summary>
        /// <param name="image">The <see cref="Image"/> to animate.</param>
        /// <param name="owningElement">The <see cref="UIElement"/> to which the animating image is currently bound.</param>
        /// <remarks>
        ///		<para class="body">
        ///		This is an no-op if the image cannot be animated.
        ///		</para>
		///	</remarks>
		[EditorBrowsable(EditorBrowsableState.Never)]
        public static void AnimateImageBackground(Image image, UIElement owningElement)
        {
            AnimatedImageManager.AnimateHelper(image, owningElement, true);
        }

        /// <summary>
        /// Returns false for null and for explicitly suspended images. As a result, AnimateHelper
        /// and SuspendAnimation do nothing for an image that is already suspended.
        /// </summary>
        private static bool CanAnimate(Image image)
        {
            if (image == null)
            {
                return false;
            }

            // An explicitly suspended image reports as not animatable, so AnimateHelper and
            // SuspendAnimation both do nothing for it until it is resumed.
            AnimationInfo suspendedInfo;
            if (AnimatedImageManager.animationInfoDictionary != null &&
                AnimatedImageManager.animationInfoDictionary.TryGetValue(image, out suspendedInfo) &&
                suspendedInfo.IsSuspended)
            {
                return false;
            }

            return ImageAnimator.CanAnimate(image);
        }

        /// <summary>
        /// The first read on a thread captures that thread's SynchronizationContext. Frame ticks
        /// are later posted there, so the first read should happen on the UI thread.
        /// </summary>
        private static EventHandler FrameChangedHandler
        {
            get
            {
                if (AnimatedImageManager.frameChangedHandler == null)
                {
                    AnimatedImageThreadSynchronizer animatedImageSynchronizer = new AnimatedImageThreadSynchronizer();
                    AnimatedImageManager.frameChangedHandler = animatedImageSynchronizer.OnFrameChanged;
                }

                return AnimatedImageManager.frameChangedHandler;
            }
        }

        /// <summary>
        /// With createIfNecessary false, this returns null for unknown images. Callers use that to
        /// tell stopped images from tracked ones without adding entries.
        /// </summary>
        private static AnimationInfo GetAnimationInfo(Image image, bool createIfNecessary)
        {
            AnimationInfo info;

            if (AnimatedImageManager.AnimationInfoDictionary.TryGetValue(image, out info) == false)
            {
                if (createIfNecessary == false)
                {
                    // don't create it, just return null
                    return null;
                }

                info = new AnimationInfo();
                // The field is used directly here because the property read just above has already
                // created the dictionary.
                AnimatedImageManager.animationInfoDictionary.Add(image, info);
            }

            return info;
        }

        /// <summary>
		/// Gets a collection of all animating <see cref="Image"/> instances.
		/// </summary>
        /// <returns>An <see cref="IList{T}"/> containing <see cref="Image"/> instances.</returns>
        public static IList<Image> GetImages()
        {
            // Returns a fresh empty list rather than null when nothing was ever tracked. The list
            // includes suspended images that have no mapped elements.
            IList<Image> images = AnimatedImageManager.GetImagesInternal();
            if (images == null)
            {
                IList<Image> imagesToReturn = new List<Image>();
                return imagesToReturn;
            }

            return images;
        }

        private static IList<Image> GetImagesInternal()
        {
            if (AnimatedImageManager.animationInfoDictionary != null)
            {
                // ToList takes a snapshot, so callers can stop or suspend images while iterating
                // the result.
                return AnimatedImageManager.animationInfoDictionary.Keys.ToList();
            }

            return null;
        }

        /// <summary>
        /// Gets a collection of <see cref="Image"/> instances whose animation has been suspended.
        /// </summary>
        /// <returns>An <see cref="IList{T}"/> containing <see cref="Image"/> instances.</returns>
        /// <seealso cref="SuspendAnimation()"/>
        public static IList<Image> GetSuspendedImages()
        {
            if (AnimatedImageManager.animationInfoDictionary == null)
            {
                return new List<Image>();
            }

            // This counts only explicit suspension, unlike IsImageAnimationSuspended, which also
            // reports images whose mapped elements are all disabled.
            return AnimatedImageManager.animationInfoDictionary.Where(x => x.Value.IsSuspended).Select(x => x.Key).ToList();
        }

        /// <summary>
        /// Returns true when the element itself is mapped, or when any mapped element in either map
        /// is its descendant. Each call scans every mapped element, and it returns false whenever
        /// animation is disabled.
        /// </summary>
        internal static bool HasAnimatingDecendantElement(UIElement element)
        {
            if (AnimatedImageManager.disabled)
            {
                return false;
            }

            if (AnimatedImageManager.IsElementMapped(element))
            {
                return true;
            }

            // Both maps go into one array so the same loop covers them. A map that was never
            // created is null and is skipped.
            Dictionary<UIElement, Image>[] maps = new Dictionary<UIElement, Image>[] { AnimatedImageManager.elementToImageMap, AnimatedImageManager.elementToImageBackgroundMap };

            for (int i = 0; i < maps.Length; i++)
            {
                Dictionary<UIElement, Image> dictionary = maps[i];

                if (dictionary != null)
                {
                    foreach (UIElement mappedElement in dictionary.Keys)
                    {
                        if (mappedElement.IsDescendantOf(element))
                        {
                            return true;
                        }
                    }
                }
            }

            return false;
        }

        internal static bool IsElementMapped(UIElement element)
        {
            if (AnimatedImageManager.elementToImageMap != null &&
                AnimatedImageManager.elementToImageMap.ContainsKey(element))
            {
                return true;
            }

            if (AnimatedImageManager.elementToImageBackgroundMap != null &&
                AnimatedImageManager.elementToImageBackgroundMap.ContainsKey(element))
            {
                return true;
            }

            return false;
        }

        /// <summary>
        /// Reports whether any element, enabled or not, still shows the image. The property read
        /// creates the dictionary if needed.
        /// </summary>
        private static bool IsImageMapped(Image image)
        {
            AnimationInfo info;

            if (AnimatedImageManager.AnimationInfoDictionary.TryGetValue(image, out info) == false)
            {
                return false;
            }

            return info.HasMappedElements();
        }

        /// <summary>
        /// Gets a value indicating whether an animation has been paused.
        /// </summary>
        /// <param name="image">The <see cref="Image"/> to check whether the animation is paused.</param>
        /// <returns>True is the animation of the passed in <see cref="Image"/> is suspended.</returns>
        public static bool IsImageAnimationSuspended(Image image)
        {
            // Uses IsSuspendedResolved, so an image counts as suspended either after
            // SuspendAnimation or when none of its mapped elements is Enabled. For example, an
            // image shown only by disabled elements returns true here without ever being
            // suspended.
            if (AnimatedImageManager.animationInfoDictionary == null)
            {
                return false;
            }

            if (AnimatedImageManager.animationInfoDictionary.TryGetValue(image, out AnimationInfo info))
            {
                return info.IsSuspendedResolved;
            }

            return false;
        }

        /// <summary>
        /// Raises AnimationResumed with empty args and a null sender.
        /// </summary>
        private static void NotifyAnimationResumed()
        {
            AnimatedImageManager.OnAnimationResumed(EventArgs.Empty);
        }

        /// <summary>
        /// Runs on the UI thread for each tick that AnimatedImageThreadSynchronizer posts. Images
        /// that lost all elements, or whose ImageAnimator record is gone, are stopped. Suspended
        /// images and images with only disabled elements keep their tracked frame. Otherwise the
        /// frame advances, elements are repainted, and ImageFrameChanged lets handlers move the
        /// frame or suspend.
        /// </summary>
        private static void OnFrameChanged(object sender, EventArgs e)
        {
            Image animatingImage = (Image)sender;
            AnimationInfo info = AnimatedImageManager.GetAnimationInfo(animatingImage, false);

            // A suspended image keeps its info even with no elements, so it can be resumed later.
            if (info == null || (info.HasMappedElements() == false && info.IsSuspended == false))
            {
                // no elements. stop animating.
                AnimatedImageManager.StopAnimation(animatingImage);
                return;
            }

            // ImageAnimator keeps ticking, but ActiveFrame stays where it is, so the displayed
            // frame remains frozen in this bookkeeping.
            if (info.IsSuspendedResolved)
            {
                return;
            }

            // This reinitializes from ImageAnimator if the weak record was collected. If no record
            // is found, the image has left ImageAnimator and is stopped here as well.
            if (info.VerifyInitialized(animatingImage) == false)
            {
                AnimatedImageManager.StopAnimation(animatingImage);
                return;
            }

            // The frame is bumped before the event, so handlers see the new frame in the args.
            info.BumpFrameAndInvalidateElements();
            AnimatedImageManager.OnImageFrameChanged(animatingImage);
        }

        /// <summary>
        /// Resumes only explicitly suspended images. Each is resumed without its own notification,
        /// and one AnimationResumed is raised at the end, even when nothing was suspended.
        /// </summary>
        public static void ResumeAnimation()
        {
            foreach (Image suspendedImage in GetSuspendedImages())
            {
                AnimatedImageManager.ResumeAnimationHelper(suspendedImage, false);
            }

            AnimatedImageManager.NotifyAnimationResumed();
        }

        /// <summary>
        /// Resumes an animation of an <see cref="Image"/> whose animation was paused with a call to <see cref="SuspendAnimation(Image)"/>.
        /// </summary>
        /// <param name="image">The <see cref="Image"/> to resume animation for.</param>
        /// <seealso cref="SuspendAnimation(Image)"/>
        public static void ResumeAnimation(Image image)
        {
            AnimatedImageManager.ResumeAnimationHelper(image, true);
        }

        /// <summary>
        /// Does nothing unless IsImageAnimationSuspended is true. When it is true only because no
        /// mapped element is enabled, Resume changes nothing and returns true. The invalidate flag
        /// controls whether AnimationResumed is raised for this single image.
        /// </summary>
        private static void ResumeAnimationHelper(Image image, bool invalidate)
        {
            if (AnimatedImageManager.IsImageAnimationSuspended(image) == false)
            {
                return;
            }

            // The entry exists, because IsImageAnimationSuspended returns true only after finding
            // it.
            AnimationInfo info = AnimatedImageManager.animationInfoDictionary[image];
            // For example, an image that SuspendAnimation tracked before any element showed it has
            // no ImageAnimator record. SetFrame then fails, Resume returns false, and the entry is
            // dropped below.
            bool mapped = info.Resume();

            // if the image wasn't suspended due to the image not being mapped 
            // remove it from the dictionary. once images are mapped they will
            // get re-added via AnimatedImageManager.Animate.
            if (mapped == false)
            {
                AnimatedImageManager.animationInfoDictionary.Remove(image);
            }

            if (invalidate)
            {
                AnimatedImageManager.NotifyAnimationResumed();
            }
        }

        /// <summary>
        /// Unregisters from ImageAnimator with the cached handler. A suspended image keeps its
        /// AnimationInfo so its frame and suspended flag survive until it is resumed.
        /// </summary>
        private static void StopAnimation(Image image)
        {
            ImageAnimator.StopAnimate(image, AnimatedImageManager.FrameChangedHandler);

            AnimationInfo info;
            if (AnimatedImageManager.AnimationInfoDictionary.TryGetValue(image, out info) &&
                info.IsSuspended == false)
            {
                AnimatedImageManager.AnimationInfoDictionary.Remove(image);
            }
        }

        /// <summary>
        /// Suspends the animation of all currently animating images.
        /// </summary>
        /// <seealso cref="SuspendAnimation(Image)"/>
        /// <seealso cref="ResumeAnimation()"/>
        /// <seealso cref="GetSuspendedImages()"/>
        public static void SuspendAnimation()
        {
            // Snapshot of the keys. Suspending only changes flags, so the dictionary keeps its
            // entries during the loop.
            IList<Image> images = GetImagesInternal();
            if (images == null)
            {
                return;
            }

            foreach (Image image in images)
            {
                AnimatedImageManager.SuspendAnimation(image);
            }
        }

        /// <summary>
        ///    Suspends animation of an <see cref="Image"/> that is currently animating.
        /// </summary>
        /// <param name="image">The <see cref="Image"/> to suspend animation of.</param>
        /// <remarks>
        ///    <para class="body">
        ///       This method will pause the animation of an <see cref="Image"/> 
        ///       whose animation was started through the methods on the <see cref="AnimatedImageManager"/> class.
        ///    </para>
        /// </remarks>
        /// <seealso cref="SuspendAnimation()"/>
        public static void SuspendAnimation(Image image)
        {
            // An already suspended image fails this check, so suspending twice is a no-op.
            if (AnimatedImageManager.CanAnimate(image) == false)
            {
                return;
            }

            // This can create an entry for an image that no element shows yet. That entry then
            // appears in GetSuspendedImages until it is resumed.
            AnimationInfo info = AnimatedImageManager.GetAnimationInfo(image, true);

            if (info.IsSuspended == false)
            {
                // Brings the image to ImageAnimator's current frame before freezing, so the paused
                // picture matches the animation position.
                ImageAnimator.UpdateFrames(image);
            }

            info.IsSuspended = true;
        }

        /// <summary>
        /// Acts only when the element is mapped to an image other than the one passed in. In that
        /// case the element is unmapped, and the old image stops once it has no elements and is not
        /// suspended. Passing null therefore removes any mapping for the element, while passing the
        /// currently mapped image changes nothing.
        /// </summary>
        private static void UnhookHelper(Image image, UIElement owningElement, bool isBackgroundImage)
        {
            Dictionary<UIElement, Image> map = isBackgroundImage ? AnimatedImageManager.elementToImageBackgroundMap : AnimatedImageManager.elementToImageMap;

            if (map == null)
            {
                return;
            }

            Image mappedImage;

            if (map.TryGetValue(owningElement, out mappedImage) == false)
            {
                // the element isn't mapped, nothing to do
                return;
            }

            if (object.ReferenceEquals(mappedImage, image) == false)
            {
                // the element is mapped to a different image. we have to unmap the old 
                // image and update the mappings.
                map.Remove(owningElement);
                AnimationInfo info = AnimatedImageManager.GetAnimationInfo(mappedImage, false);

                // the info may already be gone if the animation was stopped
                if (info == null)
                {
                    return;
                }

                info.UnmapElement(owningElement, isBackgroundImage);

                // stop the animation once no element uses the image
                if (info.HasMappedElements() == false && info.IsSuspended == false)
                {
                    AnimatedImageManager.StopAnimation(mappedImage);
                }
            }
        }

        /// <summary>
        /// Called with the image the element is about to show, so a previously animating image is
        /// released.
        /// </summary>
        internal static void UnhookImageIfNecessary(Image image, UIElement owningElement)
        {
            AnimatedImageManager.UnhookHelper(image, owningElement, false);
        }

        /// <summary>
        /// Background counterpart, working on the background map and lists.
        /// </summary>
        internal static void UnhookImageBackgroundIfNecessary(Image image, UIElement owningElement)
        {
            AnimatedImageManager.UnhookHelper(image, owningElement, true);
        }

        /// <summary>
        /// The handler list is created on the first subscription. Removing a handler before any
        /// subscription does nothing.
        /// </summary>
        internal static event EventHandler AnimationResumed
        {
            add
            {
                if (animationResumedDelegate == null)
                {
                    animationResumedDelegate = new WeakReferenceMulticastDelegate<EventArgs>(typeof(EventHandler));
                }

                animationResumedDelegate.AddHandler(value);
            }
            remove
            {
                if (animationResumedDelegate != null)
                {
                    animationResumedDelegate.RemoveHandler(value);
                }
            }
        }

        private static void OnAnimationResumed(EventArgs e)
        {
            // Does nothing if nothing ever subscribed, because the delegate is created only in the
            // add accessor.
            if (animationResumedDelegate != null)
            {
                animationResumedDelegate.Invoke(null, e);
            }
        }

        /// <summary>
        /// Raised after an animating frame is changed and has been processed.
        /// </summary>
        public static event EventHandler<ImageFrameChangedEventArgs> ImageFrameChanged
        {
            add
            {
                if (imageFrameChangedDelegate == null)
                {
                    imageFrameChangedDelegate = value;
                    return;
                }

                imageFrameChangedDelegate = (EventHandler<ImageFrameChangedEventArgs>)Delegate.Combine(imageFrameChangedDelegate, value);
            }

            remove
            {
                if (imageFrameChangedDelegate != null)
                {
                    imageFrameChangedDelegate = (EventHandler<ImageFrameChangedEventArgs>)Delegate.Remove(imageFrameChangedDelegate, value);
                }
            }
        }

        /// <summary>
        /// Builds args from the info's current frame and count, then invokes the subscribers. It
        /// suspends if asked and then pushes any frame the handlers chose. With a FrameCount of 5,
        /// a handler setting CurrentFrame to 9 makes SetFrame clamp the frame to 4.
        /// </summary>
        private static void OnImageFrameChanged(Image image)
        {
            AnimationInfo info;
            if (AnimatedImageManager.imageFrameChangedDelegate != null &&
                AnimatedImageManager.AnimationInfoDictionary.TryGetValue(image, out info))
            {
                ImageFrameChangedEventArgs args = new ImageFrameChangedEventArgs(image, info);
                AnimatedImageManager.imageFrameChangedDelegate(image, args);

                // Suspension happens before SetFrame, so a handler can both pause and choose the
                // frame it pauses on.
                if (args.SuspendAnimation)
                {
                    SuspendAnimation(image);
                }

                // SetFrame uses reflection and makes the next bump be skipped, so it runs only
                // when a handler actually moved the frame.
                if (info.ActiveFrame != args.CurrentFrame)
                {
                    info.SetFrame(args.CurrentFrame);
                }
            }
        }

        /// <summary>
        /// ImageAnimator raises frame changes on its own thread. This class holds the context
        /// captured at construction and posts each change there asynchronously, so the manager's
        /// thread-static state is read on the UI thread that owns it. The sender image travels as
        /// the post state.
        /// </summary>
        private class AnimatedImageThreadSynchronizer
        {
            SynchronizationContext synchronizationContext;

            internal AnimatedImageThreadSynchronizer()
            {
                synchronizationContext = SynchronizationContext.Current;
            }

            public void OnFrameChanged(object sender, EventArgs e)
            {
                this.synchronizationContext.Post(delegate (object originalSender)
                {
                    AnimatedImageManager.OnFrameChanged(originalSender, EventArgs.Empty);
                }, sender);
            }
        }

        /// <summary>
        /// Provides information about changes in an image animation frame.
        /// </summary>
        public class ImageFrameChangedEventArgs : EventArgs
        {
            /// <summary>
            /// Copies the frame values at the moment the event is raised. Later changes to the info
            /// do not affect the args.
            /// </summary>
            internal ImageFrameChangedEventArgs(Image image, AnimationInfo info)
            {
                this.Image = image;
                this.CurrentFrame = info.ActiveFrame;
                this.FrameCount = info.FrameCount;
            }

            /// <summary>
            /// Gets the image whose frame changed.
            /// </summary>
            public Image Image { get; private set; }

            /// <summary>
            /// Gets and sets the current frame index of the animated <see cref="Image"/>.
            /// </summary>
            public int CurrentFrame { get; set; }

            /// <summary>
            /// Gets the number of frames in the animating <see cref="Image"/>.
            /// </summary>
            public int FrameCount { get; private set; }

            /// <summary>
            /// Gets a value indicating whether the active frame is the last frame in the animation.
            /// </summary>
            public bool IsLastFrame
            {
                get
                {
                    // With a FrameCount of 3, this is true when CurrentFrame is 2.
                    return this.CurrentFrame + 1 == this.FrameCount;
                }
            }

            /// <summary>
            /// Gets and sets a value indicating whether to suspend the animation after the event has been processed.
            /// </summary>
            /// <seealso cref="AnimatedImageManager.SuspendAnimation()"/>
            /// <seealso cref="AnimatedImageManager.ResumeAnimation()"/>
            public bool SuspendAnimation { get; set; }
        }

        /// <summary>
        /// Per-image state. It keeps a local copy of the frame index and count, a weak reference to
        /// ImageAnimator's internal record for the image, the suspended flag, a one-shot flag that
        /// skips the next bump, and separate lists of the foreground and background elements that
        /// show the image.
        /// </summary>
        internal class AnimationInfo
        {
            int frameCount;
            int activeFrame;
            /// <summary>
            /// The record is held weakly, so this reference never keeps ImageAnimator's record
            /// alive. IsTargetAlive reports whether the record is still reachable.
            /// </summary>
            WeakReference imageInfoRef;

            /// <summary>
            /// Static rather than thread-static: the nested type is the same for every thread, so
            /// the lookup result is shared.
            /// </summary>
            static Type imageInfoType;

            bool isSuspended;
            /// <summary>
            /// Set by SetFrame so that the next BumpActiveFrame leaves ActiveFrame on the frame
            /// that was just set instead of advancing past it.
            /// </summary>
            bool ignoreNextBump;

            List<UIElement> imageElements;
            List<UIElement> imageBackgroundElements;

            internal AnimationInfo()
            {
            }

            internal int FrameCount
            {
                get
                {
                    return this.frameCount;
                }
                private set
                {
                    this.frameCount = value;
                }
            }

            internal int ActiveFrame
            {
                get
                {
                    return this.activeFrame;
                }
                private set
                {
                    this.activeFrame = value;
                }
            }

            internal bool IsSuspended
            {
                get
                {
                    return this.isSuspended;
                }
                set
                {
                    this.isSuspended = value;
                }
            }

            internal bool IsTargetAlive
            {
                get
                {
                    if (this.imageInfoRef != null)
                    {
                        return this.imageInfoRef.IsAlive;
                    }

                    return false;
                }
            }

            /// <summary>
            /// True when explicitly suspended, or when no mapped element is Enabled. An image with
            /// no elements at all also counts as suspended here.
            /// </summary>
            internal bool IsSuspendedResolved
            {
                get
                {
                    if (this.IsSuspended)
                    {
                        return true;
                    }

                    return this.HasMappedElements(true) == false;
                }
            }

            private static Type ImageAnimatorType
            {
                get
                {
                    return typeof(ImageAnimator);
                }
            }

            /// <summary>
            /// Looks up ImageAnimator's non-public nested type by name once and caches it for
            /// SetFrame and VerifyInitialized.
            /// </summary>
            private static Type ImageInfoType
            {
                get
                {
                    if (AnimationInfo.imageInfoType == null)
                    {
                        AnimationInfo.imageInfoType = AnimationInfo.ImageAnimatorType.GetNestedType("ImageInfo",
                            System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance);
                    }

                    return AnimationInfo.imageInfoType;
                }
            }

            /// <summary>
            /// Advances with wraparound unless a SetFrame has just happened. With a FrameCount of
            /// 4, frame 3 becomes 0. A FrameCount of 0 leaves the frame unchanged.
            /// </summary>
            private void BumpActiveFrame()
            {
                if (this.ignoreNextBump)
                {
                    this.ignoreNextBump = false;
                    return;
                }

                if (this.FrameCount != 0)
                {
                    this.ActiveFrame = (this.ActiveFrame + 1) % this.FrameCount;
                }
            }

            /// <summary>
            /// Foreground elements are repainted first, then background elements. Dead elements of
            /// either kind are unmapped along the way.
            /// </summary>
            internal void BumpFrameAndInvalidateElements()
            {
                this.BumpActiveFrame();
                this.InvalidateElements(false);
                this.InvalidateElements(true);
            }

            /// <summary>
            /// Checks the foreground list first and consults the background list only when the
            /// foreground list has no match.
            /// </summary>
            internal bool HasMappedElements(bool enabledElementsOnly = false)
            {
                if (this.HasMappedElementsHelper(false, enabledElementsOnly) == false)
                {
                    return this.HasMappedElementsHelper(true, enabledElementsOnly);
                }

                return true;
            }

            private bool HasMappedElementsHelper(bool backgroundImage, bool enabledElementsOnly)
            {
                List<UIElement> elements = backgroundImage ? this.imageBackgroundElements : this.imageElements;

                if (elements == null)
                {
                    return false;
                }

                if (enabledElementsOnly)
                {
                    return elements.Where(element => element.Enabled).Any();
                }

                return elements.Count > 0;
            }

            /// <summary>
            /// Repaints live elements and collects dead ones instead of unhooking them at once.
            /// UnhookHelper removes elements from this same list, and removing items during the
            /// foreach would invalidate its enumerator.
            /// </summary>
            private void InvalidateElements(bool isBackground)
            {
                List<UIElement> elementsToRemove = null;
                List<UIElement> elements = isBackground ? this.imageBackgroundElements : this.imageElements;

                if (elements == null)
                {
                    return;
                }

                foreach (UIElement element in elements)
                {
                    // Because && binds tighter than ||, an element counts as dead when it has no
                    // control, when its control is disposed, or when it has no parent. The
                    // no-parent case is exempt for control elements and synchronization elements.
                    if (element is ControlUIElementBase == false &&
                        element is AnimatedImageSynchronizationElement == false &&
                        element.Parent == null ||
                        element.Control == null || element.Control.IsDisposed)
                    {
                        // control or parent of image is gone. add to list of items to be removed.
                        if (elementsToRemove == null)
                        {
                            elementsToRemove = new List<UIElement>() { element };
                        }
                        else
                        {
                            elementsToRemove.Add(element);
                        }
                    }
                    else
                    {
                        element.Invalidate();
                    }
                }

                if (elementsToRemove != null)
                {
                    foreach (UIElement element in elementsToRemove)
                    {
                        // Passing null makes UnhookHelper treat the mapping as a different image.
                        // It removes the element from the manager map and from this info, and
                        // stops the image when its last element goes.
                        AnimatedImageManager.UnhookHelper(null, element, isBackground);
                    }
                }
            }

            internal bool IsElementMapped(UIElement element, bool isBackgroundImage)
            {
                List<UIElement> elements = isBackgroundImage ? this.imageBackgroundElements : this.imageElements;

                if (elements != null)
                {
                    return elements.Contains(element);
                }

                return false;
            }

            /// <summary>
            /// Creates the list on first use and skips duplicates, so mapping the same element
            /// twice keeps a single entry.
            /// </summary>
            internal void MapElement(UIElement element, bool isBackgroundImage)
            {
                List<UIElement> elements = null;

                if (isBackgroundImage)
                {
                    if (this.imageBackgroundElements == null)
                    {
                        this.imageBackgroundElements = new List<UIElement>();
                    }

                    elements = this.imageBackgroundElements;
                }
                else
                {
                    if (this.imageElements == null)
                    {
                        this.imageElements = new List<UIElement>();
                    }

                    elements = this.imageElements;
                }

                if (elements == null)
                {
                    elements = new List<UIElement>();
                }

                if (elements.Contains(element) == false)
                {
                    elements.Add(element);
                }
            }

            /// <summary>
            /// Removing an element that is not in the list, or from a list never created, does
            /// nothing.
            /// </summary>
            internal void UnmapElement(UIElement element, bool isBackgroundImage)
            {
                List<UIElement> elements = isBackgroundImage ? this.imageBackgroundElements : this.imageElements;

                if (elements == null)
                {
                    return;
                }

                elements.Remove(element);
            }

            /// <summary>
            /// Returns true when the image was not suspended. Otherwise it clears the flag,
            /// advances one frame and pushes that frame to ImageAnimator, returning false when the
            /// record is gone. For example, a FrameCount of 4 suspended at frame 1 resumes at frame
            /// 2.
            /// </summary>
            internal bool Resume()
            {
                if (this.IsSuspended)
                {
                    this.IsSuspended = false;
                    // jump up one frame. this is because image animator will step through animating frames in its own cycle.
                    this.BumpActiveFrame();
                    // set the animation to the next frame.
                    return this.SetFrame(this.ActiveFrame);
                }

                return true;
            }

            /// <summary>
            /// Fails when ImageAnimator's record is unknown or collected. Otherwise it clamps the
            /// frame into range and writes it to the record's Frame property by reflection. With a
            /// FrameCount of 3, -2 becomes 0 and 7 becomes 2.
            /// </summary>
            internal bool SetFrame(int frameNumber)
            {
                if (this.imageInfoRef == null || this.imageInfoRef.IsAlive == false)
                {
                    return false;
                }

                if (frameNumber < 0)
                {
                    frameNumber = 0;
                }
                else if (frameNumber >= this.FrameCount)
                {
                    frameNumber = this.FrameCount - 1;
                }

                // Set before the write, so the tick that follows leaves ActiveFrame on the frame
                // that was just set.
                this.ignoreNextBump = true;

                PropertyInfo propertyInfo = AnimationInfo.ImageInfoType.GetProperty("Frame", BindingFlags.Public | BindingFlags.Instance);
                propertyInfo.SetValue(this.imageInfoRef.Target, frameNumber, null);

                this.ActiveFrame = frameNumber;

                return true;
            }

            /// <summary>
            /// Returns at once while the weak record is alive. Otherwise it reads ImageAnimator's
            /// non-public static list of records, and that list's backing storage, through
            /// reflection. It finds the record whose Image is this same image reference and copies
            /// its frame count and current frame. It also stores a weak reference to the record. It
            /// returns false when no record matches.
            /// </summary>
            internal bool VerifyInitialized(Image image)
            {
                if (this.IsTargetAlive)
                {
                    return true;
                }

                FieldInfo field = AnimatedImageManager.AnimationInfo.ImageAnimatorType.GetField("imageInfoList", BindingFlags.Static | BindingFlags.NonPublic);
                IEnumerable imageInfoList = field.GetValue(null) as IEnumerable;

                FieldInfo field2 = imageInfoList.GetType().GetField("_items", BindingFlags.Instance | BindingFlags.NonPublic);
                IEnumerable items = field2.GetValue(imageInfoList) as IEnumerable;

                Type imageInfoType = AnimatedImageManager.AnimationInfo.ImageInfoType;
                PropertyInfo imageProperty = imageInfoType.GetProperty("Image", BindingFlags.NonPublic | BindingFlags.Instance);
                PropertyInfo frameCountProperty = imageInfoType.GetProperty("FrameCount", BindingFlags.Public | BindingFlags.Instance);
                PropertyInfo frameProperty = imageInfoType.GetProperty("Frame", BindingFlags.Public | BindingFlags.Instance);

                // Defaults applied before the search, so a failed search leaves a FrameCount of 1
                // on frame 0.
                this.FrameCount = 1;
                this.ActiveFrame = 0;

                foreach (var item in items)
                {
                    // Null slots in the backing storage are skipped. Images are matched by
                    // reference, not by equality.
                    if (item != null && object.ReferenceEquals(image, imageProperty.GetValue(item, null)))
                    {
                        this.FrameCount = (int)frameCountProperty.GetValue(item, null);
                        this.ActiveFrame = (int)frameProperty.GetValue(item, null);
                        this.imageInfoRef = new WeakReference(item);
                        return true;
                    }
                }

                return false;
            }
        }

        /// <summary>
        /// An element whose context is a whole control. InvalidateElements keeps it mapped even
        /// though it has no parent, so a control can be repainted on each frame.
        /// </summary>
        internal class AnimatedImageSynchronizationElement : UIElement
        {
            public AnimatedImageSynchronizationElement(System.Windows.Forms.Control owner)
            {
                this.PrimaryContext = owner;
            }

            public override Control Control
            {
                get
                {
                    return this.GetContext() as Control;
                }
            }

            public override void Dispose()
            {
                base.Dispose();

                this.PrimaryContext = null;
            }

            /// <summary>
            /// Repaints the whole owner control. It does nothing until the control's handle has
            /// been created.
            /// </summary>
            public override void Invalidate()
            {
                Control control = this.Control;
                if (control != null && control.IsHandleCreated)
                {
                    control.Invalidate();
                }
            }
        }
    }
}
