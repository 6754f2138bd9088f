using UnityEngine;
using UnityEngine.EventSystems;
using DG.Tweening;

/// <summary>
/// This class allows you to move and combine game objects.
/// </summary>
public class Entity : MonoBehaviour, IDragHandler, IBeginDragHandler, IEndDragHandler
{
    /// <summary>
    /// The object on which the current object is combined.
    /// </summary>
    public Transform obj;
    /// <summary>
    /// Multiple objects for combinig.
    /// </summary>
    public Transform[] objects;
    /// <summary>
    /// The entity that is used to combine with the current object.
    /// </summary>
    public Entity combineWithEntity;
    /// <summary>
    /// The entity that is combined with the current object.
    /// </summary>
    public Entity resultEntity;
    /// <summary>
    /// A sprite that is used whilst dragging the current game object.
    /// </summary>
    public Sprite spriteOnDrag;
    /// <summary>
    /// A sprite that is used after dragging.
    /// </summary>
    public Sprite spriteOnReset;

    private Vector3 initialPosition;
    private Vector3 touchPosition;
    private Vector3 targetPosition;

    /// <summary>
    /// This event is called at the start of drgged.
    /// </summary>
    public EngineEvent onBeginDrag;
    /// <summary>
    /// This event is called at the end of drag.
    /// </summary>
    public EngineEvent onEndDrag;
    /// <summary>
    /// This event is called when the object is used.
    /// </summary>
    public EngineEvent onUse;
    /// <summary>
    /// This event is called when combined.
    /// </summary>
    public EngineEvent onCombine;
    /// <summary>
    /// This event is called when the object return on start position.
    /// </summary>
    public EngineEvent onReset;
    /// <summary>
    /// If true - after use, destroy the current entity.
    /// </summary>
    public bool IsDestroy { set; get; }
    /// <summary>
    /// If true - after use, return current entity on start position.
    /// </summary>
    public bool IsReturnAfterDestroy { set; get; }
    /// <summary>
    /// Whether the global coordinates do when the drag ends.
    /// </summary>
    public bool IsGlobalCoordinatsStartPos { set; get; }
    /// <summary>
    /// After use whether the entity to move to the origin.
    /// </summary>
    public bool IsMoveToStartPos { set; get; }
    /// <summary>
    /// Start position of the entity.
    /// </summary>
    public Vector3 startPosition { set; get; }
    /// <summary>
    /// To determine how close should be the object to the target object.
    /// </summary>
    public float minDistance { set; get; }
    /// <summary>
    /// Z coordinate of the entity whilst dragging.
    /// </summary>
    public float zIndexOnDrag { set; get; }
    /// <summary>
    /// Object which has been combined.
    /// </summary>
    public Transform usedObj { set; get; }

    #region MonoBehaviour implementation

    /// <summary>
    /// Events are created in Awake so other components can subscribe in their Start.
    /// </summary>
    void Awake()
    {
        // All four flags default to true. IsGlobalCoordinatsStartPos must be set before Start,
        // which reads it to capture startPosition in world or local space.
        IsMoveToStartPos = IsGlobalCoordinatsStartPos = IsReturnAfterDestroy = IsDestroy = true;
        onBeginDrag = new EngineEvent();
        onEndDrag = new EngineEvent();
        onUse = new EngineEvent();
        onReset = new EngineEvent();
        onCombine = new EngineEvent();
        // A drop counts when the x-y distance to a target is under 0.5 world units; z is ignored.
        minDistance = 0.5f;
        // OnDrag forces z to this value, and only a return to the start position restores z.
        zIndexOnDrag = -3;
    }

    void Start()
    {
        targetPosition = new Vector3();
        if (IsGlobalCoordinatsStartPos)
            startPosition = transform.position;
        else
            startPosition = this.transform.localPosition;
    }

    #region Public methods

    /// <summary>
    /// Succeeds only when entity is the configured combineWithEntity. Otherwise it returns the
    /// default result: isCombined false, resultEntity null.
    /// </summary>
    public CombineResult Combine(Entity entity)
    {
        var combineResult = new CombineResult();

        if (combineWithEntity != null && combineWithEntity.Equals(entity))
        {
            combineResult.isCombined = true;
            combineResult.resultEntity = this.resultEntity;
        }

        return combineResult;
    }

    public void Destroy()
    {
        // The one-argument call resolves to Object.Destroy, not to this method. Removal is
        // deferred to the end of the frame.
        Destroy(gameObject);
    }

    /// <summary>
    /// onUse fires before destruction so listeners still see the object. IsDestroy wins over
    /// IsReturnAfterDestroy; with both false, the entity stays where it was dropped.
    /// </summary>
    public void Use()
    {
        onUse.Execute();

        if (IsDestroy)
            Destroy();
        else if (IsReturnAfterDestroy)
            MoveToStartPos(IsGlobalCoordinatsStartPos);
        else if (!IsDestroy && !IsReturnAfterDestroy)
            return;
    }

    #endregion

    #endregion

    #region IBeginDragHandler implementation

    public void OnBeginDrag(PointerEventData eventData)
    {
        // Stores the grab offset so the object keeps its place relative to the finger instead of
        // jumping to it.
        touchPosition = Camera.main.ScreenToWorldPoint(eventData.position);
        initialPosition = this.transform.position;
        onBeginDrag.Execute();

        if (spriteOnDrag != null)
        {
            SpriteRenderer sp = GetComponent<SpriteRenderer>();

            if (sp == null)
            {
                gameObject.AddComponent<SpriteRenderer>();
                sp = GetComponent<SpriteRenderer>();
            }

            sp.sprite = spriteOnDrag;
        }
    }

    #endregion

    #region IDragHandler implementation

    public void OnDrag(PointerEventData eventData)
    {
        targetPosition.Set(initialPosition.x + (Camera.main.ScreenToWorldPoint(eventData.position).x - touchPosition.x),
                           initialPosition.y + (Camera.main.ScreenToWorldPoint(eventData.position).y - touchPosition.y), zIndexOnDrag);
        this.transform.position = targetPosition;
    }

    #endregion

    #region IEndDragHandler implementation
    public void OnEndDrag(PointerEventData eventData)
    {
        // Cleared on every drop so GetUsedObject reports only the latest one.
        usedObj = null;

        onEndDrag.Execute();

        // A single obj takes precedence; objects is checked only when obj is unset.
        if (obj != null)
        {
            // Vector2 distance ignores z, which is zIndexOnDrag while dragging.
            if (Vector2.Distance(this.transform.position, obj.position) < minDistance)
            {
                if (combineWithEntity != null)
                {
                    var res = Combine(obj.GetComponent<Entity>());

                    if (res.isCombined)
                    {
                        AudioManager.Instance.PlaySound("Spell");
                        // Both entities are used before the result is placed. Destroy is deferred,
                        // so obj.position is still readable here.
                        Use();
                        obj.GetComponent<Entity>().Use();

                        if (res.resultEntity != null)
                        {
                            // The result entity is an existing object, moved onto the target's
                            // position.
                            res.resultEntity.transform.position = obj.position;
                            onCombine.Execute();
                        }
                        return;
                    }
                    MoveToStartPos(IsGlobalCoordinatsStartPos);
                }
                else
                {
                    Use();
                }
            }
            else
            {
                MoveToStartPos(IsGlobalCoordinatsStartPos);
            }
        }
        else if (objects.Length > 0)
        {
            for (int i = 0; i < objects.Length; i++)
            {
                // Without combineWithEntity, the first object in range is used. With it, the first
                // successful combination ends the drop.
                if (Vector2.Distance(this.transform.position, objects[i].position) < minDistance)
                {
                    if (combineWithEntity != null)
                    {
                        var res = Combine(objects[i].GetComponent<Entity>());

                        if (res.isCombined)
                        {
                            AudioManager.Instance.PlaySound("Spell");
                            Use();
                            objects[i].GetComponent<Entity>().Use();

                            if (res.resultEntity != null)
                            {
                                res.resultEntity.transform.position = objects[i].position;
                                onCombine.Execute();
                            }
                            return;
                        }
                    }
                    else
                    {
                        usedObj = objects[i];
                        Use();
                        break;
                    }
                }
                // Reached only when no earlier object ended the loop. For example, with three
                // objects and none in range, the entity returns at i = 2.
                if (i == objects.Length - 1)
                {
                    MoveToStartPos(IsGlobalCoordinatsStartPos);
                }
            }
        }
        else
        {
            MoveToStartPos(IsGlobalCoordinatsStartPos);
        }
    }

    public Transform GetUsedObject()
    {
        return usedObj;
    }

    #endregion

    #region Private methods

    /// <summary>
    /// isGlobalCoordinats must match the space startPosition was captured in; every caller passes
    /// IsGlobalCoordinatsStartPos. The sprite reset and onReset run after the half-second tween, or
    /// at once without movement.
    /// </summary>
    private void MoveToStartPos(bool isGlobalCoordinats)
    {
        if (IsMoveToStartPos)
        {
            if (isGlobalCoordinats)
            {
                this.transform.DOMove(startPosition, 0.5f).OnComplete(delegate ()
                {
                    if (spriteOnReset != null)
                    {
                        SpriteRenderer sp = GetComponent<SpriteRenderer>();

                        if (sp == null)
                        {
                            gameObject.AddComponent<SpriteRenderer>();
                            sp = GetComponent<SpriteRenderer>();
                        }

                        sp.sprite = spriteOnReset;
                    }

                    onReset.Execute();
                }).SetEase(Ease.InOutExpo);
            }
            else
            {
                this.transform.DOLocalMove(startPosition, 0.5f).OnComplete(delegate ()
                {
                    if (spriteOnReset != null)
                    {
                        SpriteRenderer sp = GetComponent<SpriteRenderer>();

                        if (sp == null)
                        {
                            gameObject.AddComponent<SpriteRenderer>();
                            sp = GetComponent<SpriteRenderer>();
                        }

                        sp.sprite = spriteOnReset;
                    }

                    onReset.Execute();
                }).SetEase(Ease.InOutExpo);
            }
        }
        else
        {
            if (spriteOnReset != null)
            {
                SpriteRenderer sp = GetComponent<SpriteRenderer>();

                if (sp == null)
                {
                    gameObject.AddComponent<SpriteRenderer>();
                    sp = GetComponent<SpriteRenderer>();
                }

                sp.sprite = spriteOnReset;
            }

            onReset.Execute();
        }           
    }
    #endregion

    /// <summary>
    /// Combine result.
    /// </summary>
    public struct CombineResult
    {
        /// <summary>
        /// The default value means no combination happened.
        /// </summary>
        public bool isCombined;
        public Entity resultEntity;
    }
}
